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
    }
}
