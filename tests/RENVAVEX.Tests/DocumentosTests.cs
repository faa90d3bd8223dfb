/*
 * Checks CPF and CNPJ check-digit validation against valid and broken numbers. It also checks the
 * masking helpers for CPF/CNPJ, CEP, phone and MAC, and the removal of masks.
 */
using System;
using Xunit;

namespace RENVAVEX.Tests
{
    public class DocumentosTests
    {
        [Fact]
        public void FormataEValidaCPFeCNPJ()
        {
            Assert.Equal("529.982.247-25", "52998224725".ToCPFCNPJFormatado());
            Assert.Equal("11.222.333/0001-81", "11222333000181".ToCPFCNPJFormatado());
            Assert.True("529.982.247-25".ValidaCPF());
            Assert.True("11222333000181".ValidaCNPJ());
        }

        [Theory]
        [InlineData("529.982.247-26")]    // segundo dígito errado
        [InlineData("529.982.247-35")]    // primeiro dígito errado
        [InlineData("111.111.111-11")]    // todos os dígitos iguais
        [InlineData("5299822472")]        // tamanho errado
        [InlineData("11.222.333/0001-81")] // um CNPJ não é CPF
        [InlineData(null)]
        public void RecusaCPFInvalido(string cpf)
        {
            // Each case breaks a different rule in ValidaDigitos. A CNPJ's 14 digits fail the
            // required length of 11, and the repeated ones are caught by the all-equal check.
            Assert.False(cpf.ValidaCPF());
        }

        [Theory]
        [InlineData("11.222.333/0001-80")]
        [InlineData("11.222.333/0001-91")]
        [InlineData("00.000.000/0000-00")]
        [InlineData("529.982.247-25")]
        [InlineData("")]
        public void RecusaCNPJInvalido(string cnpj)
        {
            // All zeros would pass the modulo-11 sums, because each remainder of 0 gives a digit
            // of 0, so only the all-equal check rejects that case. The empty string fails the
            // length of 14.
            Assert.False(cnpj.ValidaCNPJ());
        }

        [Fact]
        public void FormataMascarasEAsRemove()
        {
            // A value that does not have 11 or 14 digits comes back unchanged.
            Assert.Equal("123", "123".ToCPFCNPJFormatado());
            Assert.Equal(string.Empty, ((string)null).ToCPFCNPJFormatado());
            // Spaces are stripped before the length is counted, so a spaced-out CPF still formats.
            Assert.Equal("529.982.247-25", " 529 982 247 25 ".ToCPFCNPJFormatado());
            Assert.Equal("30130-000", "30130000".ToCEPFormatado());
            // A 7-digit CEP is returned without a hyphen.
            Assert.Equal("3013000", "3013000".ToCEPFormatado());
            Assert.Equal("(31) 3333-4444", "3133334444".ToTelefoneFormatado());
            Assert.Equal("0011-2233-4455", "001122334455".ToMACFormatado());
            Assert.Equal("11222333000181", "11.222.333/0001-81".RemoveMascaras());
            // RemoveMascaras keeps spaces and drops only the punctuation.
            Assert.Equal("31 33334444", "(31) 3333-4444".RemoveMascaras());
        }
    }
}
