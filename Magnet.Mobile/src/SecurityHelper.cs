/*
 * Returns the MD5 hash of a string as 32 uppercase hexadecimal characters.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Magnet.Mobile
{
    public class SecurityHelper
    {
        public static string GetMD5(string input)
        {
            // Use input string to calculate MD5 hash
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            // ASCII encoding turns each non-ASCII character into '?', so different strings can
            // produce the same hash.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                // X2 writes each byte as two uppercase hex digits and keeps leading zeros, so 10
                // becomes 0A.
                sb.Append(hashBytes[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
