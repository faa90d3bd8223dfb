/*
 * Exercises license handling. With no stored license, or one whose text cannot be read, the
 * current license falls back to a demo license that validates. A dated license is rejected when it
 * has expired, when its last use is later than now, or when machines are not freed and the list is
 * empty, and the lifetime flag alone does not pass. The PC and mobile lists are checked
 * separately.
 */
using System;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Utils;
using Xunit;

namespace RENVAVEX.Tests
{
    public class LicencaTests
    {
        [Fact]
        public void SemLicencaOuIlegivelUsaADemonstracao()
        {
            // LicenceDominio is global state, so it is cleared here and again in the finally block
            // so other tests do not see it.
            ParametrosGlobaisDomain.LicenceDominio = null;
            var demo = ParametrosGlobaisDomain.LicencaAtual;
            Assert.True(demo.IndicadorDemo);
            Assert.Equal("DEMONSTRAÇÃO", demo.NumeroDaLicenca);
            Assert.True(demo.ValidaLicenca());

            ParametrosGlobaisDomain.LicenceDominio = new Dominio { Chave = "License", ValorString = "não é uma licença" };
            try
            {
                Assert.Equal("DEMONSTRAÇÃO", ParametrosGlobaisDomain.LicencaAtual.NumeroDaLicenca);
                // The unreadable text is expected to stay in the domain record rather than be
                // overwritten by the fallback.
                Assert.Equal("não é uma licença", ParametrosGlobaisDomain.LicenceDominio.ValorString);
            }
            finally
            {
                ParametrosGlobaisDomain.LicenceDominio = null;
            }
        }

        [Fact]
        public void RecusaLicencaVencidaUsoFuturoEMaquinaNaoListada()
        {
            var agora = HoraCerta.DataHoraAtual();
            // Expired by one day, even with machines freed.
            Assert.False(new Licenca { DataLimite = agora.AddDays(-1), DataUltimoUso = agora, IndicadorPermissaoDeUsoPcsLiberado = true }.ValidaLicenca());
            // A last use four hours ahead of the clock is refused, even with time left and
            // machines freed.
            Assert.False(new Licenca { DataLimite = agora.AddDays(30), DataUltimoUso = agora.AddHours(4), IndicadorPermissaoDeUsoPcsLiberado = true }.ValidaLicenca());
            // No free-use flag and an empty machine list: refused.
            Assert.False(new Licenca { DataLimite = agora.AddDays(30), DataUltimoUso = agora }.ValidaLicenca());
            // The lifetime flag alone, with no dates or machines, does not pass.
            Assert.False(new Licenca { IndicadorLifeTime = true }.ValidaLicenca());
        }

        [Fact]
        public void AceitaEstaMaquinaQuandoListada()
        {
            var agora = HoraCerta.DataHoraAtual();
            var licenca = new Licenca { DataLimite = agora.AddDays(30), DataUltimoUso = agora };
            // This machine's first MAC, formatted, is what makes it count as listed.
            licenca.ListaDePcsLiberadosParaUso.Add(Hardware.GetPrimeiroMACs().ToMACFormatado());
            licenca.ListaDeMoveisLiberadosParaUso.Add("tablet-01");

            Assert.True(licenca.ValidaLicenca());
            Assert.True(licenca.ValidaMovel("tablet-01"));
            // The mobile identifier is not in the PC list, so checking it as a PC fails.
            Assert.False(licenca.ValidaPC("tablet-01"));
        }
    }
}
