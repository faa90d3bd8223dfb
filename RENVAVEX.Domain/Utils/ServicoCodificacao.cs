/*
 * Turns text into Base64 ciphertext and back with TripleDES keyed from a passphrase, and produces
 * one-way SHA1 hex digests. codifica and decodifica each build a fresh cipher through
 * CriaTripleDES, so decoding needs only the same chave that encoded the text.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace RENVAVEX.Domain.Utils
{
    /// <summary>
    /// Codificação reversível de textos por chave (licença) e hash SHA1 (senhas).
    /// </summary>
    public static class ServicoCodificacao
    {
        public static string codifica(string texto, string chave)
        {
            using (var cripto = CriaTripleDES(chave))
            {
                var bytes = Encoding.UTF8.GetBytes(texto);
                // The UTF-8 bytes go through one final-block call, and PKCS7 pads them up to the
                // 8-byte block: 5 bytes become 8, which Base64 writes as 12 characters.
                return Convert.ToBase64String(cripto.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string decodifica(string texto, string chave)
        {
            using (var cripto = CriaTripleDES(chave))
            {
                var bytes = Convert.FromBase64String(texto);
                // Text that is not valid Base64 throws FormatException here, before any decryption
                // is attempted.
                return Encoding.UTF8.GetString(cripto.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// Retorna o SHA1 do texto (UTF-8) em 40 caracteres hexadecimais minúsculos.
        /// </summary>
        public static string GetSHA1Hash(string texto)
        {
            using (var sha1 = SHA1.Create())
            {
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(texto)).Select(b => b.ToString("x2")));
            }
        }

        private static TripleDES CriaTripleDES(string chave)
        {
            var cripto = TripleDES.Create();
            using (var md5 = MD5.Create())
            {
                // MD5 always yields 16 bytes, a key size TripleDES accepts, so a chave of any
                // length maps to a usable key.
                cripto.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(chave));
            }
            // ECB takes no IV, so the output depends only on the text and chave, and decodifica
            // needs nothing else to reverse it.
            cripto.Mode = CipherMode.ECB;
            cripto.Padding = PaddingMode.PKCS7;
            return cripto;
        }
    }
}
