using System;
using System.Text;

namespace Dratavex.Text
{
    /// <summary>
    /// Enciphers a string of hex digits into another of the same length, digit by digit, with a
    /// key stream taken from the password; DecryptHex with the same password undoes EncryptHex.
    /// </summary>
    public static class Crypt
    {
        public static string EncryptHex(string hex, string password)
        {
            return Apply(hex, password, 1);
        }

        public static string DecryptHex(string hex, string password)
        {
            return Apply(hex, password, -1);
        }

        /// <summary>
        /// Adds (direction 1) or subtracts (direction -1) the key nibble of each position, modulo 16.
        /// </summary>
        private static string Apply(string hex, string password, int direction)
        {
            StringBuilder builder = new StringBuilder(hex.Length);
            for (int i = 0; i < hex.Length; i++)
            {
                int keyNibble = (password[i % password.Length] + i) & 0x0F;
                int value = (StringHelper.GetHexValue(Char.ToUpperInvariant(hex[i])) + direction * keyNibble) & 0x0F;
                builder.Append(StringHelper.GetHexString((byte)value));
            }
            return builder.ToString();
        }
    }
}
