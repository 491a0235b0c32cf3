/*
 * Encrypts and decrypts password text with one fixed class key. Failures are logged instead of
 * thrown.
 */
using System;
using Cyriren.Helpers;
using Cyriren.Log;

namespace Dominio.PermissaoAcesso.Helper
{
    public static class PassworldManagerHelper
    {
        private const string Key = "<PASSWORD_ENCRYPTION_KEY>";

        public static string Encrypt(string senha)
        {
            try
            {
                return StringCipher.Encrypt(input: senha,
                                            key: Key);
            }
            catch (Exception e)
            {
                LogService.Error(e);
                // On any failure the caller gets null and not an exception. Callers must check for
                // null before using the result.
                return null;
            }
        }

        public static string Decrypt(string senha)
        {
            try
            {
                // Decrypting only succeeds for text that Encrypt produced with this same key. Any
                // other input is logged and returns null.
                return StringCipher.Decrypt(input: senha,
                                            key: Key);
            }
            catch (Exception e)
            {
                LogService.Error(e);
                return null;
            }
        }
    }
}
