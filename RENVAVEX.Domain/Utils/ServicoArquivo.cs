/*
 * Reads facts about a file on disk, either its assembly version or its MD5 digest. On failure the
 * version comes back as an empty string and the hash as null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace RENVAVEX.Domain.Utils
{
    public static class ServicoArquivo
    {
        /// <summary>
        ///     Pega a versão de um arquivo passado como parâmetro
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetVersion(string fileName)
        {
            Assembly assembly;
            try
            {
                // LoadFrom loads the file into the running process, where it stays loaded. Missing
                // files and files that are not assemblies throw, and the method returns an empty
                // string.
                assembly = Assembly.LoadFrom(fileName);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            if (assembly != null)
                return assembly.GetName().Version.ToString();
            return string.Empty;
        }

        /// <summary>
        ///     Pega o MD5Hash de uma arquivo passado como parâmetro
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                byte[] retVal;
                using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                using (MD5 md5 = new MD5CryptoServiceProvider())
                {
                    // Hashes the whole file through the stream without loading it into memory
                    // first.
                    retVal = md5.ComputeHash(file);
                    file.Close();
                }

                var sb = new StringBuilder();
                for (var i = 0; i < retVal.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, so the 16-byte digest always
                    // gives 32 characters.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
