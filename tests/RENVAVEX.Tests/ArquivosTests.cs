/*
 * Checks the file helpers against temporary files: the assembly version and MD5 digest,
 * overwriting then appending and reading back by lines, and deep copying of a Licenca along with a
 * clock check.
 */
using System;
using System.IO;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Utils;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ArquivosTests
    {
        private class NaoSerializavel { }

        [Fact]
        public void VersaoEMD5DeArquivos()
        {
            // The domain assembly's own path gives a file whose version is known independently
            // through reflection.
            var dll = typeof(ParametrosGlobaisDomain).Assembly.Location;
            Assert.Equal(typeof(ParametrosGlobaisDomain).Assembly.GetName().Version.ToString(), ServicoArquivo.GetVersion(dll));

            var texto = Path.GetTempFileName();
            File.WriteAllText(texto, "abc");
            // The expected value is the lowercase hex MD5 of the three bytes written just above.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ServicoArquivo.GetMD5HashFromFile(texto));
            // A plain text file has no version resource, and GetVersion reports that as an empty
            // string.
            Assert.Equal(string.Empty, ServicoArquivo.GetVersion(texto));
            File.Delete(texto);
            // Once the file is gone, the hash helper returns null rather than throwing.
            Assert.Null(ServicoArquivo.GetMD5HashFromFile(texto));
        }

        [Fact]
        public void GravaAcrescentaELeLinhas()
        {
            var caminho = Path.GetTempFileName();
            ServicoArquivoIO.GravarArquivoComTexto(caminho, "velho", false);
            // This second write with false replaces "velho", so that text never appears in the
            // lines read back.
            ServicoArquivoIO.GravarArquivoComTexto(caminho, "linha 1\nlinha 2", false);
            ServicoArquivoIO.GravarArquivoComTexto(caminho, "\nlinha 3", true);

            var linhas = ServicoArquivoIO.LerArquivoComTextoComLinhasSeparadas(caminho);
            Assert.Equal(new[] { "linha 1", "linha 2", "linha 3" }, linhas);
            // RemoveAt succeeds because the helper hands back a List built from the array.
            linhas.RemoveAt(0);
            Assert.Equal(2, linhas.Count);
            File.Delete(caminho);
            Assert.Throws<FileNotFoundException>(() => ServicoArquivoIO.LerArquivoComTextoComLinhasSeparadas(caminho));
        }

        [Fact]
        public void CopiaObjetosEDaAHoraCerta()
        {
            var original = new Licenca { ClienteNome = "Cliente" };
            original.ListaDePcsLiberadosParaUso.Add("PC-1");
            // The copy has its own list, so adding PC-2 to it leaves the original with one entry.
            var copia = ObjectCopier.Clone(original);
            copia.ListaDePcsLiberadosParaUso.Add("PC-2");

            Assert.Equal("Cliente", copia.ClienteNome);
            Assert.Single(original.ListaDePcsLiberadosParaUso);
            Assert.Null(ObjectCopier.Clone<Licenca>(null));
            // A class without the Serializable attribute makes Clone throw ArgumentException.
            Assert.Throws<ArgumentException>(() => ObjectCopier.Clone(new NaoSerializavel()));
            // HoraCerta must agree with the local clock within five seconds in either direction.
            Assert.InRange((HoraCerta.DataHoraAtual() - DateTime.Now).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(5));
        }
    }
}
