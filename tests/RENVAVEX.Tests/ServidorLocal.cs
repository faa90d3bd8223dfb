/*
 * Starts a python3 process as a local HTTP server on a free loopback port for tests, and stops it
 * on Dispose. The constructor picks the port, fills the {porta} and {stubs} placeholders in the
 * arguments, starts the process, then blocks until the port accepts TCP connections. Endereco then
 * gives the base URL, and Dispose kills the process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RENVAVEX.Tests
{
    /// <summary>Inicia um stand-in de stubs/ (ou um módulo do Python) em 127.0.0.1, numa porta livre, e o encerra no Dispose.</summary>
    public sealed class ServidorLocal : IDisposable
    {
        private readonly Process processo;

        public int Porta { get; }

        public string Endereco => "http://127.0.0.1:" + Porta;

        /// <param name="argumentos">Argumentos do python3; {porta} é trocado pela porta e {stubs} pela pasta stubs/.</param>
        public ServidorLocal(string argumentos)
        {
            // Port 0 asks the OS for a free port. The listener is stopped right away so that the
            // Python process can bind that port.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            Porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();

            processo = Process.Start(new ProcessStartInfo("python3", argumentos.Replace("{porta}", Porta.ToString()).Replace("{stubs}", PastaStubs()))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Polls every 100 ms. The filter lets attempts 0 to 99 retry, so attempt 100 throws
            // its SocketException out of the constructor after about ten seconds.
            for (var tentativa = 0; ; tentativa++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Porta)) return;
                }
                catch (SocketException) when (tentativa < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static string PastaStubs()
        {
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries folder until some ancestor contains a stubs
            // directory.
            while (!Directory.Exists(Path.Combine(pasta.FullName, "stubs")))
                pasta = pasta.Parent;
            return Path.Combine(pasta.FullName, "stubs");
        }

        public void Dispose()
        {
            // WaitForExit makes sure the process has exited before the next test runs.
            processo.Kill();
            processo.WaitForExit();
        }
    }
}
