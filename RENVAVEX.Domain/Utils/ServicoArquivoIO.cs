using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RENVAVEX.Domain.Utils
{
    /// <summary>
    /// Leitura e gravação de arquivos de texto.
    /// </summary>
    public static class ServicoArquivoIO
    {
        /// <summary>
        /// Retorna as linhas do arquivo numa lista que pode ser alterada.
        /// </summary>
        public static IList<string> LerArquivoComTextoComLinhasSeparadas(string caminho)
        {
            // ReadAllLines returns an array, and ToList gives callers a list they can change. A
            // missing file throws.
            return File.ReadAllLines(caminho).ToList();
        }

        /// <summary>
        /// Grava o texto no arquivo, acrescentando ao final ou substituindo o conteúdo.
        /// </summary>
        public static void GravarArquivoComTexto(string caminho, string texto, bool acrescentarAoFinal)
        {
            // True appends to the file; false truncates or creates it.
            using (var escritor = new StreamWriter(caminho, acrescentarAoFinal))
            {
                escritor.Write(texto);
            }
        }
    }
}
