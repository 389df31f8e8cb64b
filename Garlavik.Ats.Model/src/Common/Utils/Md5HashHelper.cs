using System;
using System.Security.Cryptography;
using System.Text;

namespace Garlavik.Ats.Common.Utils
{
    /// <summary>
    /// MD5 摘要
    /// </summary>
    public static class Md5HashHelper
    {
        /// <summary>
        /// Returns the MD5 of the text's UTF-8 bytes as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeHash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
