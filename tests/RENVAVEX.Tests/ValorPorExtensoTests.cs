/*
 * These tests fix the Portuguese spelled-out currency text that ToValorPorExtenso produces in
 * upper case. They cover a Cobranca and its parcels, singular and plural forms, whole millions,
 * billions and trillions, and out-of-range input.
 */
using System;
using RENVAVEX.Domain.Entidades;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ValorPorExtensoTests : CulturaPtBR
    {
        [Fact]
        public void CobrancaEParcelasPorExtenso()
        {
            var cobranca = new Cobranca { ValorTotal = 1250.40m };
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { ValorAPagar = 1000m });
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { ValorAPagar = 250.40m });

            // Cents are joined with "E", and "MIL" keeps "UM" before it.
            Assert.Equal("UM MIL E DUZENTOS E CINQUENTA REAIS E QUARENTA CENTAVOS", cobranca.ValorTotalPorExtenso);
            // Whole amounts have no cents part at all.
            Assert.Equal("UM MIL REAIS", cobranca.ListaDeParcelas[0].ValorParcelaPorExtenso);
            Assert.Equal("DUZENTOS E CINQUENTA REAIS E QUARENTA CENTAVOS", cobranca.ListaDeParcelas[1].ValorParcelaPorExtenso);
        }

        [Theory]
        [InlineData("0,01", "UM CENTAVO")]
        [InlineData("1", "UM REAL")]
        [InlineData("100", "CEM REAIS")]
        [InlineData("115", "CENTO E QUINZE REAIS")]
        [InlineData("1000000", "UM MILHÃO DE REAIS")]
        [InlineData("2000000000", "DOIS BILHÕES DE REAIS")]
        [InlineData("1000000000000", "UM TRILHÃO DE REAIS")]
        [InlineData("1234567,89", "UM MILHÃO E DUZENTOS E TRINTA E QUATRO MIL E QUINHENTOS E SESSENTA E SETE REAIS E OITENTA E NOVE CENTAVOS")]
        public void EscreveSingularPluralEGrandezas(string valor, string esperado)
        {
            // The strings use a comma as the decimal separator, as in pt-BR.
            Assert.Equal(esperado, valor.ToDecimal().ToValorPorExtenso());
        }

        [Theory]
        [InlineData("0")]
        [InlineData("-5")]
        [InlineData("1000000000000000")]
        public void RecusaValorForaDaFaixa(string valor)
        {
            // Zero, negative values and 10^15 get this message instead of words, while 10^12 is
            // still accepted.
            Assert.Equal("Valor não suportado pelo sistema.", valor.ToDecimal().ToValorPorExtenso());
        }
    }
}
