/*
 * These tests check how Usuario stores its permissions and the open or closed state of nav bar
 * groups. Each list of ChaveValorBoleano pairs is written out as XML, and a second Usuario rebuilt
 * from only that XML must answer the same lookups. They also fix the lookup rules: a missing key
 * gives false, the administrator flag grants every permission, and a key that appears twice counts
 * as no permission.
 */
using System.Collections.Generic;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using Xunit;

namespace RENVAVEX.Tests
{
    public class UsuarioPermissoesTests
    {
        [Fact]
        public void GuardaPermissoesEEstadoDaNavBarEmXml()
        {
            var usuario = new Usuario
            {
                ListaDePermissoes = new List<ChaveValorBoleano>
                {
                    new ChaveValorBoleano { Chave = "Imprimir", Valor = true },
                    new ChaveValorBoleano { Chave = "Excluir", Valor = false }
                },
                ListaDeNavBarGroupEstado = new List<ChaveValorBoleano> { new ChaveValorBoleano { Chave = "grpCadastros", Valor = true } }
            };

            // This user gets only the two XML strings, so the assertions show that setting the XML
            // rebuilds both lists.
            var lido = new Usuario { XMLPerfilDeAcesso = usuario.XMLPerfilDeAcesso, XMLNavBarGroupEstado = usuario.XMLNavBarGroupEstado };
            Assert.Contains("<Chave>Imprimir</Chave>", usuario.XMLPerfilDeAcesso);
            Assert.True(lido.VerificaPermissao("Imprimir"));
            Assert.False(lido.VerificaPermissao("Excluir"));
            // A key that is not in the list gives false.
            Assert.False(lido.VerificaPermissao("Relatorios"));
            Assert.True(lido.VerificaNavBarGroupEstado("grpCadastros"));
            Assert.False(lido.VerificaNavBarGroupEstado("grpFinanceiro"));
        }

        [Fact]
        public void SemXmlNaoHaPermissaoMasAdministradorTemTodas()
        {
            var usuario = new Usuario();
            Assert.Empty(usuario.ListaDePermissoes);
            Assert.Empty(usuario.ListaDeNavBarGroupEstado);
            Assert.False(usuario.VerificaPermissao("Imprimir"));
            // With the flag set, the permission is granted even though the list is empty.
            usuario.IndicadorAdministrador = true;
            Assert.True(usuario.VerificaPermissao("Imprimir"));
        }

        [Fact]
        public void ChaveRepetidaNaoDaPermissao()
        {
            var usuario = new Usuario
            {
                ListaDePermissoes = new List<ChaveValorBoleano>
                {
                    new ChaveValorBoleano { Chave = "Imprimir", Valor = true },
                    new ChaveValorBoleano { Chave = "Imprimir", Valor = true }
                }
            };
            // Both entries are true, but the duplicated key still gives false.
            Assert.False(usuario.VerificaPermissao("Imprimir"));
        }
    }
}
