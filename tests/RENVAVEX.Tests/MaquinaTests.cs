/*
 * Checks machine-level helpers. Settings are stored as values under a RENVAVEX key in the current
 * user's registry, and the registry test saves the prior values, then restores or deletes them
 * afterwards. Hardware details are matched against what the .NET network APIs and the OS report,
 * the parts read through WMI are checked for their fallback values, and the printer list is
 * checked against the queues of the printing system.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Utils;
using Xunit;

namespace RENVAVEX.Tests
{
    public class MaquinaTests
    {
        [Fact]
        public void GuardaAsConfiguracoesNoRegistro()
        {
            // Read before anything changes so the finally block can put them back, where null
            // means the value did not exist.
            var impressoraAnterior = ParametrosGlobaisDomain.RetornaValorRegistro("ImpressoraMTX");
            var debugAnterior = ParametrosGlobaisDomain.RetornaValorRegistro("ModoDebugImpressaoFast");
            try
            {
                // Removing the value first shows that the flag reads false when nothing is stored.
                using (var chave = Registry.CurrentUser.CreateSubKey("RENVAVEX"))
                    chave.DeleteValue("ModoDebugImpressaoFast", false);
                Assert.False(ParametrosGlobaisDomain.ModoDebugImpressaoFast);

                ParametrosGlobaisDomain.ImpressoraMTX = "Zebra_Expedicao";
                ParametrosGlobaisDomain.ModoDebugImpressaoFast = true;
                ParametrosGlobaisDomain.ModoDebugImpressaoExpress = false;
                // An arbitrary name and integer go through the generic write and read pair.
                ParametrosGlobaisDomain.GravaValorRegistro("TesteCopias", 3);

                Assert.Equal("Zebra_Expedicao", ParametrosGlobaisDomain.ImpressoraMTX);
                Assert.True(ParametrosGlobaisDomain.ModoDebugImpressaoFast);
                Assert.False(ParametrosGlobaisDomain.ModoDebugImpressaoExpress);
                Assert.Equal(3, ParametrosGlobaisDomain.RetornaValorRegistro("TesteCopias"));
                // A name that was never written reads as null.
                Assert.Null(ParametrosGlobaisDomain.RetornaValorRegistro("ChaveNuncaGravada"));
            }
            finally
            {
                using (var chave = Registry.CurrentUser.CreateSubKey("RENVAVEX"))
                {
                    // Values this test created are deleted outright, and the false argument avoids
                    // an exception if one is absent.
                    chave.DeleteValue("TesteCopias", false);
                    chave.DeleteValue("ModoDebugImpressaoExpress", false);
                    // A value that existed before is written back, and one that did not is
                    // removed.
                    if (impressoraAnterior == null) chave.DeleteValue("ImpressoraMTX", false); else chave.SetValue("ImpressoraMTX", impressoraAnterior);
                    if (debugAnterior == null) chave.DeleteValue("ModoDebugImpressaoFast", false); else chave.SetValue("ModoDebugImpressaoFast", debugAnterior);
                }
            }
        }

        [Fact]
        public void InformaOHardwareDestaMaquina()
        {
            // Loopback is excluded, matching the list the helper is expected to return in the same
            // order.
            var interfaces = NetworkInterface.GetAllNetworkInterfaces().Where(p => p.NetworkInterfaceType != NetworkInterfaceType.Loopback).ToList();
            var macs = interfaces.Select(p => p.GetPhysicalAddress().ToString()).ToList();
            var ips = interfaces.SelectMany(p => p.GetIPProperties().UnicastAddresses).Select(p => p.Address.ToString()).ToList();

            Assert.Equal(macs, Hardware.GetListaMACs());
            Assert.Equal(macs.First(), Hardware.GetPrimeiroMACs());
            Assert.NotEmpty(Hardware.GetListaIps());
            // Each address the helper lists must belong to a non-loopback interface, though it may
            // list fewer than all of them.
            Assert.All(Hardware.GetListaIps(), ip => Assert.Contains(ip, ips));

            // Used memory must be at least one byte and no more than the total.
            Assert.InRange(Hardware.GetTotalMemoryUsageInBytes(), 1UL, Hardware.GetTotalMemoryInBytes());
            // The OS name comes from the PRETTY_NAME line of /etc/os-release; Substring(12) drops
            // the 12 characters of PRETTY_NAME= before the quotes are trimmed.
            Assert.Contains(File.ReadAllLines("/etc/os-release").Single(l => l.StartsWith("PRETTY_NAME=")).Substring(12).Trim('"'), Hardware.GetVersaoDoWindows());
        }

        [Fact]
        public void PartesDoWMIUsamOPadraoForaDoWindows()
        {
            // Where WMI gives nothing, the disk serial falls back to a fixed message and the
            // processor to an empty string.
            Assert.Equal("Não foi possível a identificação", Hardware.GetSerialHardDiskPrincipal());
            Assert.Equal(string.Empty, Hardware.GetProcessador());
        }

        /// <summary>
        /// As impressoras são filas do CUPS: .ci/run cria RENVAVEX_Etiquetas e RENVAVEX_Laser (a padrão).
        /// </summary>
        [Fact]
        public void ListaAsImpressorasEAPadrao()
        {
            // Only queues with the RENVAVEX_ prefix are compared, sorted, so other printers on the
            // machine do not affect the result.
            Assert.Equal(new[] { "RENVAVEX_Etiquetas", "RENVAVEX_Laser" }, ServicoImpressoraMaquina.GetNetworkPrinters().Where(p => p.StartsWith("RENVAVEX_")).OrderBy(p => p));
            Assert.Equal("RENVAVEX_Laser", ServicoImpressoraMaquina.ImpressoraPadrao());
        }
    }
}
