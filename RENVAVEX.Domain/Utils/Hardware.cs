/*
 * Collects machine details: the MAC and IP addresses of wired and Wi-Fi adapters, the volume
 * serial of drive C:, the Windows name, the first processor's name and physical memory totals. The
 * MAC and IP lists use the same adapter-type filter and follow the order in which Windows reports
 * adapters, so GetPrimeiroMACs takes the first MAC in that order. Most methods swallow exceptions
 * and return an empty list, an empty string or fixed text. The two memory methods catch nothing
 * and let failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Microsoft.VisualBasic.Devices;

namespace RENVAVEX.Domain.Utils
{
    public static class Hardware
    {
        /// <summary>
        ///     Retorna a lista de MAC do computador/servidor atual
        /// </summary>
        /// <returns></returns>
        public static List<string> GetListaMACs()
        {
            var macsAddresses = new List<string>();
            try
            {
                var properties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();

                // get the collection of network interfaces
                var nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                // With no adapters at all, the empty list is returned right away.
                if (nics.Length < 1) return macsAddresses;

                // Only Ethernet variants and 802.11 adapters pass the filter, and other interface
                // types are skipped. Adapters are kept whether they are up or down.
                foreach (var adapter in
                    nics.
                        Where(p => p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit ||
                                   p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx ||
                                   p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT ||
                                   p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
                                   p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211 ||
                                   p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet)
                    )
                {
                    if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                        continue;

                    // PhysicalAddress.ToString gives the hex digits with no separators, so
                    // 00-1A-2B-3C-4D-5E becomes 001A2B3C4D5E.
                    var mac = adapter.GetPhysicalAddress().ToString();
                    macsAddresses.Add(mac);
                }
            }
            catch (Exception)
            {
            }
            // A failure in the middle of the loop is caught outside it, so the list then holds
            // only the MACs added before the failure.
            return macsAddresses;
        }

        /// <summary>
        ///     Pega o primeiro MAC disponível
        /// </summary>
        /// <returns></returns>
        public static string GetPrimeiroMACs()
        {
            try
            {
                // With no qualifying adapter the index throws, and the catch turns that into an
                // empty string.
                return GetListaMACs()[0];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///     Retorna o serial do HardDisk principal
        /// </summary>
        /// <returns></returns>
        public static string GetSerialHardDiskPrincipal()
        {
            try
            {
                // Queries WMI for logical disk C: and reads its volume serial, which belongs to
                // the formatted volume rather than the physical drive.
                using (var disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\""))
                {
                    disk.Get();

                    return disk["VolumeSerialNumber"].ToString();
                }
            }
            catch (Exception)
            {
                // On failure this returns fixed Portuguese text instead of an empty string, so
                // callers always get a non-empty value.
                return "Não foi possível a identificação";
            }
        }

        /// <summary>
        ///     Retorna o nome do windows/Sistema operacional em execução
        /// </summary>
        /// <returns></returns>
        public static string GetVersaoDoWindows()
        {
            try
            {
                var ci = new ComputerInfo();

                var nomeSO = ci.OSFullName;
                var versaoSO = Environment.OSVersion.VersionString;
                // Keeps only the service pack part of the version string, so "Microsoft Windows NT
                // x.y.z Service Pack 1" contributes "Service Pack 1". With no match, index becomes
                // the length and Substring yields an empty suffix.
                var index = versaoSO.IndexOf("Service Pack", StringComparison.CurrentCultureIgnoreCase);
                index = index >= 0 ? index : versaoSO.Length;

                // The suffix is appended directly after OSFullName, with no separator.
                return nomeSO + versaoSO.Substring(index);
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        /// <summary>
        ///     Retorna a lista de IP's do computador/servidor atual
        /// </summary>
        /// <returns></returns>
        public static List<string> GetListaIps()
        {
            var ipsAddresses = new List<string>();
            try
            {
                // get the collection of network interfaces
                var nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                if (nics.Length < 1) return ipsAddresses;

                foreach (var adapter in
                         nics.
                             Where(p => p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit ||
                                        p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx ||
                                        p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT ||
                                        p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
                                        p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211 ||
                                        p.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet)
                    )
                {
                    if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                        continue;
                    // Each adapter has its own try, so an adapter whose addresses cannot be read
                    // is skipped and the rest are still collected.
                    try
                    {
                        var enderecos = adapter.GetIPProperties().UnicastAddresses;
                        // Takes the second unicast address when there is more than one and
                        // otherwise the first. Two addresses give index 1 and one gives index 0.
                        // None makes the indexer throw, and the adapter is skipped.
                        var ip = enderecos[enderecos.Count > 1 ? 1 : 0].Address.ToString();
                        ipsAddresses.Add(ip);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            return ipsAddresses;
        }

        /// <summary>
        ///     Retorna o modelo e frequência do processador principal da máquina
        /// </summary>
        /// <returns></returns>
        public static string GetProcessador()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Processor"))
                using (var processadores = searcher.Get())
                {
                    foreach (var queryObj in processadores)
                    {
                        // Returns inside the loop, so only the first processor that WMI reports is
                        // used. Names longer than 100 characters are cut to their first 100.
                        return queryObj["Name"].ToString().Length > 100 ? queryObj["Name"].ToString().Substring(0, 100) : queryObj["Name"].ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the query fails or reports no processor.
            return string.Empty;
        }

        /// <summary>
        ///     Retorna o total de memória em Bytes
        /// </summary>
        /// <returns></returns>
        public static ulong GetTotalMemoryInBytes()
        {
            // Total installed physical memory in bytes, from the Visual Basic ComputerInfo helper.
            // Exceptions are not caught here.
            var informacoes = new ComputerInfo();
            return informacoes.TotalPhysicalMemory;
        }

        /// <summary>
        ///     Retorna o total de memória disponível
        /// </summary>
        /// <returns></returns>
        public static ulong GetTotalMemoryUsageInBytes()
        {
            // Returns the physical memory currently available, meaning free, in bytes, not the
            // amount in use.
            var informacoes = new ComputerInfo();
            return informacoes.AvailablePhysicalMemory;
        }
    }
}
