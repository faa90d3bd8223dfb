/*
 * These tests fix the formatting rules of the fixed-width text helpers: numeric and text fields
 * for Sintegra, centring, length limits and accent removal.
 */
using System;
using Xunit;

namespace RENVAVEX.Tests
{
    public class TextoFixoTests : CulturaPtBR
    {
        [Fact]
        public void CamposDoSintegra()
        {
            // 12.345 with 2 decimals becomes 1234.5, which is truncated to 1234, not rounded. It
            // is then left-padded with zeros to 10 characters.
            Assert.Equal("0000001234", 12.345m.ToStringNumericoParaSintegra(2, 10));
            Assert.Equal("0000001200", 12m.ToStringNumericoParaSintegra(2, 10));
            Assert.Equal("00012", 12.9m.ToStringNumericoParaSintegra(0, 5));
            // If the value has more digits than the width, the rightmost digits are kept:
            // 1234567890 becomes "567890".
            Assert.Equal("567890", 12345678.9m.ToStringNumericoParaSintegra(2, 6));
            Assert.Equal("004200", 42.ToStringNumericoParaSintegra(2, 6));
            Assert.Equal("ABC  ", "ABC".ToStringTextoParaSintegra(5));
            Assert.Equal("ABCDE", "ABCDEFG".ToStringTextoParaSintegra(5));
            Assert.Equal("   ", ((string)null).ToStringTextoParaSintegra(3));
        }

        [Fact]
        public void CentralizaELimita()
        {
            // An odd amount of padding puts the extra space on the right. Text longer than the
            // width is returned unchanged.
            Assert.Equal("  ab   ", "ab".ToTextoCentralizado(7));
            Assert.Equal("  abc  ", "abc".ToTextoCentralizado(7));
            Assert.Equal("abcdefgh", "abcdefgh".ToTextoCentralizado(7));
            // This variant trims the text, pads only on the left and cuts the result to the width.
            Assert.Equal("  ab", "ab".ToStringTextoCentralizado(7));
            Assert.Equal("abcdefg", " abcdefghij ".ToStringTextoCentralizado(7));
            Assert.Equal(string.Empty, "   ".ToStringTextoCentralizado(7));
            Assert.Equal("abc", "  abcdef ".Limit(3));
            Assert.Equal(string.Empty, ((string)null).Limit(3));
            Assert.Equal("abcd", "abcdef".ToTextoLimitado(4));
            Assert.Equal("ab", "ab".ToTextoLimitado(4));
        }

        [Fact]
        public void TiraAcentos()
        {
            // Accented letters lose their accents and "º" becomes "o".
            Assert.Equal("Acao Impar no Sao Joao", "Ação Ímpar nº São João".ToUTF8());
            Assert.Equal("Era Italo", "Èra Ìtalo".ToUTF8());
            Assert.Equal("Pecas", "  Peças ".ToUTF8ComTrim());
            Assert.Null(((string)null).ToUTF8());
        }
    }
}
