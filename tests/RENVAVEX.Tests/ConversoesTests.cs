/*
 * Checks the conversion extensions under pt-BR culture: text to numbers and booleans, rounding and
 * truncation of decimals, time-of-day and Julian date helpers, and enum descriptions and parsing.
 */
using System;
using RENVAVEX.Domain.Enums;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ConversoesTests : CulturaPtBR
    {
        [Fact]
        public void ConverteTextoEmNumerosEBooleanos()
        {
            Assert.Equal(12, "12".ToInt32());
            // Text that is not a number gives 0 rather than throwing.
            Assert.Equal(0, "doze".ToInt32());
            // In pt-BR the dot groups thousands and the comma marks decimals, so 1.234,5 reads as
            // 1234.5.
            Assert.Equal(1234.5m, "1.234,5".ToDecimal());
            Assert.Equal(0m, "abc".ToDecimal());
            // The NFe/CTe variant reads the dot as the decimal mark even under pt-BR.
            Assert.Equal(1.5m, "1.5".ToDecimalNFeCTe());
            Assert.True("True".ToBool());
            // Only the literal True parses as true; the Portuguese word sim gives false.
            Assert.False("sim".ToBool());
            Assert.Equal("Ação", "Ação".ToBytesArray().ToStringUTF8());
        }

        [Fact]
        public void ArredondaECapa()
        {
            Assert.Equal(2.35m, 2.346m.Arredondar(2));
            Assert.Equal(1.02m, 1.015m.Arredondar(2));
            // ToDecimalCapado drops the extra places instead of rounding them, so 2.3499 becomes
            // 2.34, not 2.35.
            Assert.Equal(2.34m, 2.3499m.ToDecimalCapado(2));
            Assert.Equal(2.3m, 2.3m.ToDecimalCapado(2));
            Assert.Equal(2, 1.6m.ToInt32Arredondando());
            // This rounding goes toward positive infinity: 2.3 gives 3, -2.7 gives -2, and a whole
            // number stays as it is.
            Assert.Equal(new[] { 3, -2, 2 }, new[] { 2.3m.ToInt32ArredondandoSemprePraCima(), (-2.7m).ToInt32ArredondandoSemprePraCima(), 2m.ToInt32ArredondandoSemprePraCima() });
        }

        [Fact]
        public void AjustaHorasEDatas()
        {
            var data = new DateTime(2024, 2, 29, 13, 14, 15);
            Assert.Equal(new DateTime(2024, 2, 29), data.ToDateTimeComTime000000());
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), data.ToDateTimeComTime235959());
            Assert.Equal(new DateTime(2024, 2, 29, 8, 0, 0), data.ToDateTimeComTimeHH0000(8));
            Assert.Equal(new DateTime(2024, 2, 29, 1, 2, 3), data.ToDateTimeComTimeHHMMSS(1, 2, 3));
            // Midnight falls on a .5 Julian day, because Julian days begin at noon.
            Assert.Equal(2460369.5, new DateTime(2024, 2, 29).ToJulianDate());
            // The day of the year is 060, that is 31 days of January plus 29 of February, and it
            // is followed by the four-digit year.
            Assert.Equal("0602024", data.ToJulianDate2());
            Assert.Equal("Sábado", DayOfWeek.Saturday.ToStrPortugues());
            Assert.Equal("Terça-Feira", DayOfWeek.Tuesday.ToStrPortugues());
        }

        [Fact]
        public void DescreveEConverteEnums()
        {
            Assert.Equal("Autenticação Bem Sucedida", TipoLogEnum.AutenticacaoBemSucedida.ToDescription());
            Assert.Equal(TipoLayoutImpressaoEnum.MTX, 2.ToEnum<TipoLayoutImpressaoEnum>());
            Assert.Equal(FlagEnum.Editar, EnumHelper.ToEnumFromString<FlagEnum>("Editar"));
        }
    }
}
