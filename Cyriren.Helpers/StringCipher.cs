/*
 * Reversible text encryption with a key. Each Encrypt call draws a new 16-byte salt, derives a
 * 32-byte AES key from the key and that salt, and emits salt, IV and ciphertext joined in one
 * Base64 string. Decrypt splits the same layout and derives the key again from the stored salt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Cyriren.Helpers
{
    /// <summary>
    /// Criptografia reversível de textos (AES-256, chave derivada da senha por PBKDF2).
    /// O resultado, em Base64, leva o sal e o vetor de inicialização à frente do texto cifrado.
    /// </summary>
    public static class StringCipher
    {
        private const int TamanhoSal = 16;
        private const int TamanhoIv = 16;
        private const int Iteracoes = 10000;

        public static string Encrypt(string input, string key)
        {
            var sal = new byte[TamanhoSal];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(sal);

            using (var aes = CriarAes(key, sal))
            using (var encryptor = aes.CreateEncryptor())
            {
                var dados = Encoding.UTF8.GetBytes(input);
                var cifrado = encryptor.TransformFinalBlock(dados, 0, dados.Length);
                // The salt and IV are new on every call, so encrypting the same text twice gives
                // different strings. Both strings decrypt only with the same key.
                return Convert.ToBase64String(sal.Concat(aes.IV).Concat(cifrado).ToArray());
            }
        }

        public static string Decrypt(string input, string key)
        {
            var bytes = Convert.FromBase64String(input);
            if (bytes.Length < TamanhoSal + TamanhoIv) throw new InvalidDataException("Texto criptografado inválido");

            using (var aes = CriarAes(key, bytes.Take(TamanhoSal).ToArray()))
            {
                // CriarAes fills in a random IV, which is replaced here by the stored one, because
                // decryption needs the IV that was used when encrypting.
                aes.IV = bytes.Skip(TamanhoSal).Take(TamanhoIv).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    var inicio = TamanhoSal + TamanhoIv;
                    var dados = decryptor.TransformFinalBlock(bytes, inicio, bytes.Length - inicio);
                    return Encoding.UTF8.GetString(dados);
                }
            }
        }

        private static Aes CriarAes(string key, byte[] sal)
        {
            var aes = Aes.Create();
            using (var derivador = new Rfc2898DeriveBytes(key, sal, Iteracoes))
                aes.Key = derivador.GetBytes(32);
            aes.GenerateIV();
            return aes;
        }
    }
}
