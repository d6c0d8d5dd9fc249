using System;
using System.Collections.Generic;
using Dratavex.Text;

namespace JalleNix
{
    /// <summary>
    /// Represents a registration key for a product
    /// </summary>
    public class Key
    {
        /// <summary>
        /// Gets the length of the PIN
        /// </summary>
        public const int PINLength = 4;

        /// <summary>
        /// Gets the MAC address of the first adapter encoded in this key
        /// </summary>
        /// <remarks>
        /// The MAC address is a verified machine indentifier that is hard to forge by simple software means. It should *NOT* be considered secure since it is a passive
        /// machine identifier. However it does provide enough verification to make forging a true MAC very difficult.
        /// </remarks>
        public string MAC1
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the MAC address of the second adapter encoded in this key
        /// </summary>
        /// <remarks>
        /// The MAC address is a verified machine indentifier that is hard to forge by simple software means. It should *NOT* be considered secure since it is a passive
        /// machine identifier. However it does provide enough verification to make forging a true MAC very difficult.
        /// </remarks>
        public string MAC2
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the features flags that are updated by this key
        /// </summary>
        public ushort Features
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the email address that this key is locked to
        /// </summary>
        public string Email
        {
            get;
            private set;
        }

        /// <summary>
        /// Not included by Encode, so a key rebuilt by Decode always has 0 here.
        /// </summary>
        public int EmailHash
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the PIN encoded in the key
        /// </summary>
        public string PIN
        {
            get;
            private set;
        }

        /// <summary>
        /// Not included by Encode, so a key rebuilt by Decode carries DateTime.Today instead.
        /// </summary>
        public DateTime DateExpire
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the Key class.
        /// </summary>
        /// <param name="MAC1">The MAC address of the first adapter that this key authenticates.</param>
        /// <param name="MAC2">The MAC address of the second adapter that this key authenticates.</param>
        /// <param name="features">Flags that will be exposed by this key.</param>
        /// <param name="PIN">The PIN that encoded into this key. Must be of length 4.</param>
        public Key(string MAC1, string MAC2, ushort features, string PIN, string email, int emailHash, DateTime ExpireDate)
        {
            if (MAC1 == null)
            {
                throw new ArgumentNullException("MAC1 parameter cannot be null");
            }

            if (MAC2 == null)
            {
                throw new ArgumentNullException("MAC2 parameter cannot be null");
            }

            if (email == null)
            {
                throw new ArgumentNullException("email parameter cannot be null");

            }

            if (PIN == null)
            {
                throw new ArgumentNullException("PIN parameter cannot be null");
            }

            if (PIN.Length != PINLength)
            {
                throw new ArgumentException(String.Format("PIN must be a string of length {0}", PINLength));
            }
            // Normalising both MACs to exactly 12 characters is what lets Decode slice them back
            // at fixed offsets 0 and 12. For example, "1A2B" becomes "000000001A2B".
            Key.MACValidate(ref MAC1);
            Key.MACValidate(ref MAC2);

            this.MAC1 = MAC1;
            this.MAC2 = MAC2;
            this.Features = features;
            this.PIN = PIN;
            this.Email = email;
            this.DateExpire = ExpireDate;
            EmailHash = emailHash;
        }

        /// <summary>
        /// Creates a new string that encodes the information in this key.
        /// </summary>
        /// <returns>A string that can be passed to the Key.Decode method to create a new Key instance.</returns>
        public string Encode()
        {
            string theKey = null;


            ushort temp = Features;

            //This code obfuscates our inputs with the value 47.
            //We also convert our hex string to 5 bit friendly characters.
            theKey = MAC1 + MAC2 + PIN;
            theKey += char.ConvertFromUtf32(temp.ToString().Length) + temp.ToString();
            // The email uses the same one-character length prefix. The field order here must match
            // the order Decode reads in.
            theKey += char.ConvertFromUtf32(Email.Length) + Email;
            theKey = StringHelper.ObfuscateString(theKey, 47);
            theKey = StringHelper.ConvertFourBitKeyToFiveBitKey(StringHelper.ConvertToHexString(theKey));
            return theKey;
        }

        /// <summary>
        /// Takes an exported key string and decodes the contents
        /// </summary>
        /// <param name="key">An exported key string</param>
        /// <returns>The decoded Key</returns>
        public static Key Decode(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key parameter cannot be null");
            }

            if (key.Length == 0)
            {
                throw new ArgumentException("key can not be a string of length 0");
            }
            try
            {
                key = StringHelper.ConvertFiveBitKeyToFourBitKey(key);
                string dKey = StringHelper.ConvertFromHexString(key);
                dKey = StringHelper.ClarifyString(dKey, 47);
                // The layout is fixed: 12 MAC1 chars, 12 MAC2 chars, 4 PIN chars, then two
                // length-prefixed fields.
                string mac1 = dKey.Substring(0, 12);

                dKey = dKey.Remove(0, 12);

                string mac2 = dKey.Substring(0, 12);

                dKey = dKey.Remove(0, 12);

                string pin = dKey.Substring(0, 4);

                dKey = dKey.Remove(0, 4);

                int length = dKey[0];
                dKey = dKey.Remove(0, 1);
                string value = dKey.Substring(0, length);
                ushort features = ushort.Parse(value);
                dKey = dKey.Remove(0, length);
                length = dKey[0];
                // Substring starts at 1 to skip the length character, since dKey is not trimmed
                // here.
                string email = dKey.Substring(1, length);
                // The constructor re-checks the PIN length and the MAC widths, so a decoded key
                // meets the same rules as a built one.
                return new Key(mac1, mac2, features, pin, email, 0, DateTime.Today);
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new ArgumentException("Malformed key", e);
            }
        }

        /// <summary>
        /// Takes two strings of machine MAC addresses and encodes it.
        /// </summary>
        /// <param name="mIdMAC1">First MAC</param>
        /// <param name="mIdMAC2">Second MAC</param>
        /// <returns>An encoded machine ID.</returns>
        public static string EncodeMachineID(string mIdMAC1, string mIdMAC2)
        {
            string key;

            // Any failure yields an empty string rather than an exception, so callers must treat
            // "" as "no machine ID".
            try
            {
                string mIdMacs = mIdMAC1 + mIdMAC2;
                key = StringHelper.ConvertHexStringToFiveBitString(mIdMacs, true);
            }
            catch
            {
                key = "";
            }
            return key;
        }

        /// <summary>
        /// Validates the format of MAC address returning the validated MAC
        /// </summary>
        /// <remarks>
        /// MACValidate will return a copy of the MAC parameter that is padded with zeroes until it is 12 characters a long. If the
        /// MAC parameter is longer than 12 characters, the returned string is trimmed to the left-most 12 characters. 
        /// </remarks>
        /// <param name="MAC">A string to be treated as a MAC address</param>
        /// <returns>A copy of MAC that is padded with zeroes until it is 12 characters a long. If the
        /// MAC parameter is longer than 12 characters, the returned string is trimmed to the left-most 12 characters.</returns>
        public static string MACValidate(string MAC)
        {
            // Strings are immutable, so the caller's argument keeps its value and only the
            // normalised copy is returned.
            string temp = MAC;
            MACValidate(ref temp);
            return temp;
        }

        public static void MACValidate(ref string MAC)
        {
            // MAC must not be null. The constructor checks this before calling, and here a null
            // throws on Length.
            if (MAC.Length > 12)
            {
                MAC = MAC.Substring(0, 12);  //MACs are 6 bytes = 12 hex characters long.
            }
            if (MAC.Length < 12)
            {
                MAC = MAC.PadLeft(12, '0');  // Pad out the string to be 12 characters long.
            }
        }
    }
}
