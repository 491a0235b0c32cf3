/*
 * Runs a Python server script as a child process for the length of a using block. The port comes
 * from the URL in the named app setting, and the extra arguments follow the port on the command
 * line.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Cyriren.Tests.Servidores
{
    // Starts a server stand-in (stubs/<nome>/servidor.py) on the port of the test config's setting.
    internal sealed class Servidor : IDisposable
    {
        private readonly Process _processo;

        public Servidor(string nome, string configuracao, params string[] argumentos)
        {
            var porta = new Uri(ConfigurationManager.AppSettings[configuracao]).Port;
            var script = Path.Combine(Raiz(), "stubs", nome, "servidor.py");
            _processo = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {porta} {string.Join(" ", argumentos)}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Construction blocks until the first output line; if the script exits first, ReadLine
            // returns null and the assertion fails.
            Assert.Equal("pronto", _processo.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            _processo.Kill();
            // Waiting after Kill ensures the process has ended before the next test starts another
            // server on the same port.
            _processo.WaitForExit();
            _processo.Dispose();
        }

        private static string Raiz()
        {
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the output folder until one holds Cyriren.sln; if no ancestor does,
            // Parent becomes null and the loop throws.
            while (!File.Exists(Path.Combine(pasta.FullName, "Cyriren.sln")))
            {
                pasta = pasta.Parent;
            }

            return pasta.FullName;
        }
    }
}
