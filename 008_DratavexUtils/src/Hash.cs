using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Dratavex.Utils
{
    public static class Hash
    {
        public enum HashType { MD5, SHA1, SHA256, SHA512 }

        /// <summary>
        /// Return a hashed string based on the passed HashType
        /// </summary>
        /// <param name="text">String to be Hashed</param>
        /// <param name="hashType">HashType</param>
        /// <returns>String of Hash Characters</returns>
        public static string GetHash(string text, HashType hashType)
        {
            HashAlgorithm hash;
            byte[] hArray;
            string hashText;
            HashType type;

            switch (hashType)
            {
                case HashType.MD5:
                    hash = MD5.Create();
                    break;
                case HashType.SHA1:
                    hash = SHA1.Create();
                    break;
                case HashType.SHA256:
                    hash = SHA256.Create();
                    break;
                case HashType.SHA512:
                    hash = SHA512.Create();
                    break;
                default:
                    throw new ArgumentException("Invalid hash type", "hashType");
            }
            // Encoding.Unicode gives UTF-16 little-endian bytes, two per character, so these
            // hashes differ from hashes of the same text encoded as UTF-8.
            byte[] utf8ByteArray = Encoding.Unicode.GetBytes(text);
            //The hash MUST be fed a byte[] otherwise it will not compute the same
            //values between strings and string builders.
            hArray = hash.ComputeHash(utf8ByteArray);
            type = hashType;
            hashText = "";

            // Each byte becomes two lowercase hex digits with the leading zero kept (0x0a gives
            // "0a"), so MD5 yields 32 characters and SHA512 yields 128.
            foreach (byte i in hArray)
                hashText += string.Format("{0:x2}", i);

            return hashText;
        }

        /// <summary>
        /// Genereate an int from a hash
        /// </summary>
        /// <param name="text">The text to hash</param>
        /// <param name="hashType">The HashType</param>
        /// <returns>An Integer</returns>
        public static int GetHashInt(string text, HashType hashType)
        {
            // Upper-casing first makes the result ignore letter case.
            string hash = Hash.GetHash(text.ToUpper(), hashType);
            // The first eight hex digits hold 32 bits. HexNumber parsing keeps the top bit as the
            // sign, so a hash starting "ffffffff" gives -1.
            hash = hash.Substring(0, 8);
            return int.Parse(hash, System.Globalization.NumberStyles.HexNumber);
        }
    }
}
