// Stand-in for Microsoft.VisualBasic.Devices.ComputerInfo (Mono has no Microsoft.VisualBasic.dll):
// reads this machine's real figures from /etc/os-release and /proc/meminfo.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.VisualBasic.Devices
{
    public class ComputerInfo
    {
        public string OSFullName
        {
            get
            {
                var linha = File.Exists("/etc/os-release")
                    ? File.ReadAllLines("/etc/os-release").FirstOrDefault(l => l.StartsWith("PRETTY_NAME="))
                    : null;
                return linha != null ? linha.Substring(12).Trim('"') : Environment.OSVersion.VersionString;
            }
        }

        public ulong TotalPhysicalMemory { get { return LeMeminfo("MemTotal:"); } }

        public ulong AvailablePhysicalMemory { get { return LeMeminfo("MemAvailable:"); } }

        /// <summary>A line of /proc/meminfo, given there in kB, as bytes.</summary>
        private static ulong LeMeminfo(string chave)
        {
            var linha = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith(chave));
            return ulong.Parse(linha.Substring(chave.Length).Replace("kB", "").Trim()) * 1024;
        }
    }
}
