/*
 * Hashes the UTF-8 bytes of a string with the platform MD5 and returns the 16-byte digest as 32
 * lowercase hexadecimal characters, two per byte in the "x2" format.
 */
#region

using System;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace Assets.game.logic.server
{
    internal static class MD5
    {
        public static String Calculate(String input)
        {
            // Use input string to calculate MD5 hash
            var md5 = System.Security.Cryptography.MD5.Create();
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var hashBytes = md5.ComputeHash(inputBytes);
            md5.Dispose();

            // Convert the byte array to hexadecimal string
            var sb = new StringBuilder();
            for (var i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
