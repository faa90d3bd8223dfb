/*
 * Covers the key/value store, kept in named groups as JSON text on entities. Setting a key again
 * replaces its value, and a new group is added beside existing ones. A missing group, a missing
 * key or unparsable text reads as null, while writing over unparsable text or over a group that is
 * not an object throws.
 */
using System;
using RENVAVEX.Domain.Entidades;
using Xunit;

namespace RENVAVEX.Tests
{
    public class InformacoesAdicionaisTests : CulturaPtBR
    {
        [Fact]
        public void GravaELeValoresPorGrupo()
        {
            var produto = new Produto();
            produto.SetValue("Etiqueta", "Largura", 100);
            produto.SetValue("Etiqueta", "Altura", 50.5m);
            // The second Largura replaces the first instead of adding a duplicate, so 120 is read
            // back.
            produto.SetValue("Etiqueta", "Largura", 120);

            // Convert.ToInt32 is used because the value read back need not be an int object after
            // passing through JSON.
            Assert.Equal(120, Convert.ToInt32(produto.GetValue("Etiqueta", "Largura")));
            // The decimal is expected to print as 50,5 with a comma separator, so this check
            // depends on the current culture.
            Assert.Equal("50,5", produto.GetValue("Etiqueta", "Altura").ToString());
        }

        [Fact]
        public void AcrescentaGrupoNovoAosQueJaExistem()
        {
            var pessoa = new Pessoa();
            pessoa.SetValue("Etiqueta", "Largura", 100);
            pessoa.SetValue("Fiscal", "NCM", "0101");

            Assert.Equal("0101", pessoa.GetValue("Fiscal", "NCM").ToString());
            Assert.Equal(100, Convert.ToInt32(pessoa.GetValue("Etiqueta", "Largura")));
        }

        [Fact]
        public void ValorAusenteOuJsonInvalidoDaNulo()
        {
            Assert.Null(new Embalagem().GetValue("Etiqueta", "Largura"));
            // The group exists but is empty, so the missing key still gives null.
            Assert.Null(new Embalagem { InformacoesAdicionaisJSON = "{\"Etiqueta\":{}}" }.GetValue("Etiqueta", "Largura"));
            Assert.Null(new Embalagem { InformacoesAdicionaisJSON = "não é json" }.GetValue("Etiqueta", "Largura"));
        }

        [Fact]
        public void GravarSobreJsonInvalidoFalha()
        {
            Assert.ThrowsAny<Exception>(() => new Embalagem { InformacoesAdicionaisJSON = "não é json" }.SetValue("Etiqueta", "Largura", 100));
            // A group whose value is a number rather than an object cannot take a new key, so
            // setting also fails.
            Assert.ThrowsAny<Exception>(() => new Embalagem { InformacoesAdicionaisJSON = "{\"Etiqueta\":5}" }.SetValue("Etiqueta", "Largura", 100));
        }
    }
}
