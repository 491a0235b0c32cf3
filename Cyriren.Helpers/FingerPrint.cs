using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Cyriren.Helpers
{
    /// <summary>
    /// Identificador desta máquina, o mesmo a cada execução: hash do MachineGuid do Windows
    /// (ou do /etc/machine-id, ou do nome da máquina quando nenhum dos dois existe).
    /// </summary>
    public static class FingerPrint
    {
        private static string _id;

        public static string Id => _id ?? (_id = Gerar());

        private static string Gerar()
        {
            var origem = LerMachineGuid() ?? LerMachineId() ?? Environment.MachineName;
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(origem.Trim()));
                return string.Concat(hash.Take(16).Select(b => b.ToString("X2")));
            }
        }

        private static string LerMachineGuid()
        {
            try
            {
                using (var raiz = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var chave = raiz.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                    return chave?.GetValue("MachineGuid") as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string LerMachineId() =>
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id") : null;
    }
}
