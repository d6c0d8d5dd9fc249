#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace Dratavex.Text
{
    public static class StringHelper
    {
        /// <summary>
        /// Read by MeasureGlyph on every call; true sends all glyph measurement through the full
        /// pixel scan in MeasureGlyphOriginal. Being a public static field, one assignment changes
        /// measurement for every later caller.
        /// </summary>
        public static bool UseOldFontRendering = false;
        /// <summary>
        /// Collects the text between each startTag and the next endTag; characters outside tags are
        /// dropped. While inside a tag only endTag is checked, so a second startTag becomes part of
        /// the token. A tag never closed is lost. Example with '[' and ']': "a[b]c[d" gives ["b"],
        /// and "[]" gives one empty string. When startTag equals endTag the same character
        /// alternately opens and closes: "|x|y|" gives ["x"].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> TokeniseString(string str, char startTag, char endTag)
        {
            List<string> list = new List<string>();
            string text = "";
            bool flag = false;
            for (int i = 0; i < str.Length; i++)
                if (!flag)
                {
                    if (str[i] == startTag)
                    {
                        // The buffer is cleared on opening rather than after the Add, so each
                        // token starts empty without carrying the previous one.
                        text = "";
                        flag = true;
                    }
                }
                else
                    if (str[i] != endTag)
                        text += str[i];
                    else
                    {
                        list.Add(text);
                        flag = false;
                    }
            return list;
        }



        /// <summary>
        /// Puts ", " between items and " &amp; " before the last one. Tracing ["a","b","c"]:
        /// Count-2 is 1, so i=0 adds ", ", i=1 adds " &amp; ", and i=2 adds nothing, giving "a, b
        /// &amp; c". Two items give "a &amp; b", one gives "a", and an empty list gives "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildCommaSeperatedStringList(List<string> strings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < strings.Count; i++)
            {
                stringBuilder.Append(strings[i]);
                if (i == strings.Count - 2)
                    stringBuilder.Append(" & ");
                else
                    if (i < strings.Count - 2)
                        stringBuilder.Append(", ");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads the array as a null-terminated buffer: the result stops before the first '\0', or
        /// covers the whole array when none is present. {'h','i','\0','x'} gives "hi".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildStringFromCharArray(char[] characters)
        {
            int length = characters.Length;
            for (int i = 0; i < characters.Length; i++)
                if (characters[i] == '\0')
                {
                    length = i;
                    break;
                }
            return new string(characters, 0, length);
        }

        /// <summary>
        /// Each byte is widened to a char with the same code, so 0x41 becomes 'A' and 128–255
        /// become U+0080–U+00FF, with no multi-byte decoding. Copying stops at the first zero byte;
        /// slots after it stay unset but are never read, because the string takes only length
        /// chars.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildStringFromByteArray(byte[] bytes) {
            char[] chars = new char[bytes.Length];
            int length = bytes.Length;
            for (int i = 0; i < bytes.Length; i++)
                if (bytes[i] == '\0')
                {
                    length = i;
                    break;
                }
                else
                    chars[i] = (char)bytes[i];
            return new string(chars, 0, length);
        }



        /// <summary>
        /// Both token and replacement are wrapped in the tags, so only tagged occurrences change
        /// and the tags stay in the output. With '{' and '}', "Hi {name}" with token "name" and
        /// replacement "Bob" becomes "Hi {Bob}".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplaceAllInstancesOfToken(string str, string token, string replacement, char startTag, char endTag)
        {
            string func(string val)
            {
                string word = startTag + token + endTag;
                string replace = startTag + replacement + endTag;
                // Replace runs again until no match is left. If the replacement itself contains
                // the tagged token, only one pass is made.
                int index = val.IndexOf(word);
                while (index != -1)
                {
                    val = val.Replace(word, replace);
                    if (replace.Contains(word))
                        break;
                    index = val.IndexOf(word);
                }
                return val;
            }

            return func(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptString(string original, string password, int cipher)
        {
            if (original == null)
                throw new ArgumentNullException("original can not be null");
            if (password == null)
                throw new ArgumentNullException("password can not be null");
            if (original.Length == 0)
                throw new ArgumentException("original can not be an empty string");
            if (password.Length == 0)
                throw new ArgumentException("password can not be an empty string");

            string obfString = ObfuscateString(original, cipher);
            string hexString = ConvertToHexString(obfString);
            string hexEncSting = Crypt.EncryptHex(hexString, password);
            return hexEncSting;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptString(string encyrptedString, string password, int cipher)
        {
            if (encyrptedString == null)
                throw new ArgumentNullException("encyrptedString can not be null");
            if (password == null)
                throw new ArgumentNullException("password can not be null");
            if (encyrptedString.Length == 0)
                throw new ArgumentException("encyrptedString can not be an empty string");
            if (password.Length == 0)
                throw new ArgumentException("password can not be an empty string");

            // The same password must be given as in EncryptString, and the steps run in the
            // reverse order.
            string hexString = Crypt.DecryptHex(encyrptedString, password);
            // Upper-casing is needed because GetHexValue, used by ConvertFromHexString, accepts
            // only '0'–'9' and 'A'–'F' and throws on lowercase letters.
            string obfString = ConvertFromHexString(hexString.ToUpper());
            string clearString = ClarifyString(obfString, cipher);
            return clearString;
        }



        /// <summary>
        /// Encrypts the key with a fixed password, then re-encodes the hex result in the 32-symbol
        /// alphabet '0'–'9', 'A'–'V' with the last group padded. Finally '0' becomes 'W' and 'O'
        /// becomes 'X'. Both W and X lie outside A–V, so the swaps cannot collide with other
        /// symbols and are undone by ConvertFiveBitKeyToFourBitKey. An empty key returns "" without
        /// calling Crypt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFourBitKeyToFiveBitKey(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key can not be null");
            if (key == "")
                return ("");
            key = Crypt.EncryptHex(key, "KEY_PLACEHOLDER");
            key = ConvertHexStringToFiveBitString(key, true);
            key = key.Replace("0", "W");
            key = key.Replace("O", "X");
            return key;
        }

        /// <summary>
        /// Swaps W and X back, decodes the five-bit text without padding, then decrypts with the
        /// same fixed password. Rounding down discards the bits padding added: 2 hex chars are 8
        /// bits, which encode to ceil(8/5) = 2 symbols of 10 bits and decode to floor(10/4) = 2 hex
        /// chars. An empty decode means a rejected character, or only whitespace, and is raised as
        /// ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFiveBitKeyToFourBitKey(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key can not be null");
            if (key == "")
                return ("");

            string valid_key = key;
            valid_key = valid_key.Replace("W", "0");
            valid_key = valid_key.Replace("X", "O");
            string result = ConvertFiveBitStringToHexString(valid_key, false);
            if (result == "")
                throw new ArgumentException("key must only contain characters A - V or numbers 0 - 9");
            result = Crypt.DecryptHex(result, "KEY_PLACEHOLDER");
            return result.ToUpper();
        }




        /// <summary>
        /// Discards the success flag, so an invalid character and an empty input both come back
        /// only as "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertHexStringToFiveBitString(string text, bool padBits)
        {
            bool result;
            return ConvertHexStringToFiveBitString(text, padBits, out result);
        }

        /// <summary>
        /// Writes every hex digit as 4 bits through a BitWriter, then reads 5-bit groups back from
        /// the same stream and maps each to a symbol. Any non-hex character returns "" with result
        /// false; empty text returns "" with result true. Lowercase digits are accepted because the
        /// text is upper-cased first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertHexStringToFiveBitString(string text, bool padBits, out bool result)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int bitsLength = text.Length * 4;
                // padBits chooses whether a final partial group is emitted. "FF" is 8 bits:
                // padBits true gives ceil(1.6) = 2 symbols, false gives floor(1.6) = 1.
                int outputLength = (int)(padBits ? Math.Ceiling(bitsLength / 5.0f) : Math.Floor(bitsLength / 5.0f));
                BitWriter bitWriter = new BitWriter(memoryStream);
                string foo = text.ToUpper();
                for (int i = 0; i < foo.Length; i++)
                {
                    char character = foo[i];
                    byte characterValue = 0;
                    if (character >= 'A' && character <= 'F')
                        characterValue = (byte)(character - 'A' + 10);
                    else if (character >= '0' && character <= '9')
                        characterValue = (byte)(character - '0');
                    else
                    {
                        // Returning here still disposes the MemoryStream, since the return is
                        // inside the using block.
                        result = false;
                        return "";
                    }
                    bitWriter.Write(4, characterValue);
                }

                // Written bits are flushed into the stream before a BitReader reads from it.
                bitWriter.Flush();

                string hex = "";

                BitReader bitReader = new BitReader(memoryStream);
                int position = 0;
                while (position < outputLength)
                {
                    bitReader.Read(5, out byte U5bits);

                    // increment by 48 so that U5 (0 - 31) maps to the characters 48 to 79 (0 - O).
                    U5bits += 48;

                    // increment by another 7 so that the characters 58 to 64 (: -> @) are excapsulated.
                    if (U5bits > 57)
                        U5bits += 7;

                    // Traced mapping: value 9 becomes 57 '9'; value 10 becomes 58, then 65 'A';
                    // value 31 becomes 79, then 86 'V'.
                    hex = hex + Char.ConvertFromUtf32(U5bits);
                    position++;
                }
                result = true;
                return hex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFiveBitStringToHexString(string text, bool padBits)
        {
            bool result;
            return ConvertFiveBitStringToHexString(text, padBits, out result);
        }

        /// <summary>
        /// Inverse of ConvertHexStringToFiveBitString. It trims whitespace, writes each symbol as 5
        /// bits, and reads 4-bit groups as hex digits 0–F. Characters beyond 'V', such as W–Z, are
        /// rejected with "" and result false. The loop also stops early if the reader reports no
        /// further nibble, so the output can be shorter than outputLength.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFiveBitStringToHexString(string text, bool padBits, out bool result)
        {
            text = text.Trim();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                int bitsLength = text.Length * 5;
                // "VV" is 10 bits: padBits false gives floor(2.5) = 2 hex digits, true gives 3.
                int outputLength = (int)(padBits ? Math.Ceiling(bitsLength / 4.0f) : Math.Floor(bitsLength / 4.0f));
                BitWriter bitWriter = new BitWriter(memoryStream);

                string foo = text.ToUpper();
                for (int i = 0; i < foo.Length; i++)
                {
                    char character = foo[i];
                    byte characterValue = 0;

                    if (character >= 'A' && character <= 'V')
                    {
                        // 'V' - 'A' + 10 is 31, the largest value 5 bits hold, so A–V cover 10–31.
                        characterValue = (byte)(character - 'A' + 10);

                    }
                    else if (character >= '0' && character <= '9')
                    {
                        characterValue = (byte)(character - '0');

                    }
                    else
                    {
                        result = false;
                        return "";
                    }

                    bitWriter.Write(5, characterValue);
                }

                bitWriter.Flush();

                string hex = "";

                BitReader bitReader = new BitReader(memoryStream);
                int position = 0;
                while (position < outputLength)
                {
                    if (!bitReader.Read(4, out byte nibble))
                        break;

                    // increment by 48 so that U5 (0 - 31) maps to the characters 48 to 79 (0 - O).
                    nibble += 48;
                    // increment by another 7 so that the characters 58 to 64 (: -> @) are excapsulated.
                    if (nibble > 57)
                        nibble += 7;

                    // A nibble of 15 becomes 63, then 70 'F'; 9 stays at 57 '9'.
                    hex = string.Format("{0}{1}", hex, char.ConvertFromUtf32(nibble));
                    position++;
                }
                result = true;
                return hex;
            }
        }



        /// <summary>
        /// Hashes the ASCII bytes of the text with MD5 and returns the 16-byte digest as 32
        /// uppercase hex digits ("X2" per byte). Encoding.ASCII replaces non-ASCII characters with
        /// '?', so "é" and "?" give the same hash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetToHashString(string original)
        {
            var encoder = System.Text.Encoding.ASCII;

            byte[] byteDecrypt = encoder.GetBytes(original);

            byte[] result = new MD5CryptoServiceProvider().ComputeHash(byteDecrypt);

            var sBuilder = new StringBuilder(result.Length);

            for (int i = 0; i < result.Length; i++)
            {
                sBuilder.Append(result[i].ToString("X2"));
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Each character must fit in a byte, or Convert.ToByte throws OverflowException. Reading
        /// original.Length * 2 nibbles consumes exactly the bytes just written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertToHexString(string original)
        {
            string strRetVal = "";
            using (var stream1 = new MemoryStream())
            {
                foreach (var c in original)
                    stream1.WriteByte(Convert.ToByte(c));
                // Writing leaves the stream at its end, so it is rewound before the BitReader
                // starts.
                stream1.Position = 0;
                BitReader bitReader = new BitReader(stream1);
                for (int position = 0; position < original.Length * 2; position++)
                {
                    byte nibble = bitReader.Read(4);
                    strRetVal = string.Format("{0}{1}", strRetVal, GetHexString(nibble));
                }

            }
            return strRetVal;
        }

        /// <summary>
        /// Packs each digit as 4 bits, then turns each whole byte of the stream into one character
        /// with that code. Two digits therefore yield one character, and any character outside
        /// '0'–'9' and 'A'–'F' throws from GetHexValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFromHexString(string hex)
        {
            string strRetVal = "";
            using (var stream1 = new MemoryStream())
            {
                BitWriter bitWriter = new BitWriter(stream1);
                foreach (var c in hex)
                    bitWriter.Write(4, GetHexValue(c));

                stream1.Position = 0;
                while (!(stream1.Position == stream1.Length))
                {
                    byte retVal = (byte)stream1.ReadByte();
                    string str = System.Char.ConvertFromUtf32(retVal);
                    strRetVal = string.Format("{0}{1}", strRetVal, str);
                }
            }

            return strRetVal;
        }



        /// <summary>
        /// Maps 0–9 to their digit and 10–15 to 'A'–'F'; anything above 15 throws. A byte can never
        /// be negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexString(byte value)
        {
            if (value > 15)
                throw new ArgumentException("value must be between 0 and 15");

            if (value < 10)
                return (value.ToString());

            string[] HexDigits = { "A", "B", "C", "D", "E", "F" };
            return (HexDigits[value - 10]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte GetHexValue(char value)
        {
            if (value >= '0' && value <= '9')
                return (byte)(value - '0');

            if (value < 'A' || value > 'F')
                throw new ArgumentException("value must be a Hex char 0 - 9 or A - F");

            // 'A' is 65, so 65 - 55 = 10, and 'F' (70) gives 15.
            return (byte)(Convert.ToByte(value) - 55);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ObfuscateString(string original, int offset)
        {
            if (original == null)
                throw new ArgumentNullException("original can not be null");


            string strRetVal = "";

            using (var stream1 = new MemoryStream())
            {
                for (int i = 0; i < original.Length; i++)
                {
                    byte character = Convert.ToByte(original[i]);

                    character = (byte)(character ^ ((i + offset) & 0x7F));

                    stream1.WriteByte(character);
                }

                // Rewound so the loop below reads back the bytes just written.
                stream1.Position = 0;

                for (int i = 0; i < original.Length; i++)
                {
                    byte retVal = (byte)stream1.ReadByte();
                    string str = System.Char.ConvertFromUtf32(retVal);
                    strRetVal = string.Format("{0}{1}", strRetVal, str);
                }
            }

            return (strRetVal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ClarifyString(string obfuscatedString, int offset)
        {
            if (obfuscatedString == null)
                throw new ArgumentNullException("obfuscatedString can not be null");

            string strRetVal = "";

            using (var stream1 = new MemoryStream())
            {
                for (int i = 0; i < obfuscatedString.Length; i++)
                {
                    byte character = Convert.ToByte(obfuscatedString[i]);

                    character = (byte)(character ^ ((i + offset) & 0x7F));

                    stream1.WriteByte(character);
                }
                stream1.Position = 0;

                for (int i = 0; i < obfuscatedString.Length; i++)
                {
                    byte retVal;
                    retVal = (byte)stream1.ReadByte();
                    string str = System.Char.ConvertFromUtf32(retVal);
                    strRetVal = string.Format("{0}{1}", strRetVal, str);
                }
            }
            return (strRetVal);
        }

        /// <summary>
        /// Compares lower-cased copies with '/' turned into '\'. On a match it cuts
        /// substring.Length characters from the untouched original, so the remainder keeps its own
        /// case and slashes. ("C:/Data/x.txt", "c:\data\") gives "x.txt"; with no match the
        /// original is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RemoveICaseSubStringFromStart(string originalString, string substring)
        {
            string func(string test)
            {
                test = test.ToLower();
                test = test.Replace("/", "\\");
                substring = substring.ToLower();
                substring = substring.Replace("/", "\\");
                if (test.StartsWith(substring))
                {
                    return (originalString.Substring(substring.Length, originalString.Length - substring.Length));
                }

                return (originalString);
            }
            return func(originalString);
        }

        /// <summary>
        /// The rendering hint is set on the caller's Graphics and stays set after this returns,
        /// affecting later drawing with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, bool antiAlias, Font font)
        {
            if (antiAlias)
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            else
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            return MeasureDisplayStringWidth(graphics, text, font);
        }

        /// <summary>
        /// Measures one character range spanning the whole text inside a 1000×1000 layout. It takes
        /// the right edge of that region's bounds, adds 1, and truncates: a right edge of 12.6
        /// gives 13.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            RectangleF layoutRect = new RectangleF(0.0f, 0.0f, 1000f, 1000f);
            StringFormat format1 = new StringFormat();
            CharacterRange[] characterRangeArray = new CharacterRange[1]
            {
        new CharacterRange(0, text.Length)
            };
            format1.SetMeasurableCharacterRanges(characterRangeArray);
            Region[] regions = graphics.MeasureCharacterRanges(text, font, layoutRect, format1);
            layoutRect = regions[0].GetBounds(graphics);
            return (int)(layoutRect.Right + 1f);
        }




        /// <summary>
        /// Like the other antiAlias overloads, this leaves the chosen hint on the caller's
        /// Graphics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureGlyph(Graphics graphics, string glyph, bool antiAlias, Font font, ref SizeF glyphSize, ref SizeF glyphBounds, ref PointF glyphOrigin)
        {
            if (antiAlias)
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            else
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            MeasureGlyph(graphics, glyph, font, ref glyphSize, ref glyphBounds, ref glyphOrigin);
        }

        /// <summary>
        /// Full-scan measurement, used when UseOldFontRendering is true. The glyph is drawn in
        /// white on a bitmap one pixel larger than its bounds, and every pixel with nonzero alpha
        /// widens the min/max box. Size here is max minus min, with no +1, unlike MeasureGlyph. If
        /// nothing is drawn, min stays 10000 and max 0, so the checks below fall back to the bounds
        /// with origin 0. A space's advance width is cut to 40% before the bitmap is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureGlyphOriginal(Graphics graphics, string glyph, Font font, ref SizeF glyphSize, ref SizeF glyphBounds, ref PointF glyphOrigin)
        {
            glyphBounds = graphics.MeasureString(glyph, font);
            glyphBounds.Width = MeasureDisplayStringWidth(graphics, glyph, font);
            if (glyph == " ")
                glyphBounds.Width *= 0.4f;

            PointF minLimits = new PointF(10000f, 10000f);
            PointF maxLimits = new PointF(0.0f, 0.0f);
            using (Bitmap bitmapImage = new Bitmap((int)glyphBounds.Width + 1, (int)glyphBounds.Height + 1))
            using (Graphics graphics1 = Graphics.FromImage(bitmapImage))
            {
                graphics1.TextContrast = graphics.TextContrast;
                graphics1.TextRenderingHint = graphics.TextRenderingHint;
                graphics1.SmoothingMode = graphics.SmoothingMode;
                graphics1.FillRectangle(Brushes.Transparent, 0, 0, bitmapImage.Width, bitmapImage.Height);
                graphics1.DrawString(glyph, font, Brushes.White, PointF.Empty);

                for (int x = 0; x < bitmapImage.Width; x++)
                {
                    for (int y = 0; y < bitmapImage.Height; y++)
                    {
                        if (bitmapImage.GetPixel(x, y).A != 0)
                        {
                            minLimits.X = Math.Min(minLimits.X, (float)x);
                            minLimits.Y = Math.Min(minLimits.Y, (float)y);
                            maxLimits.X = Math.Max(maxLimits.X, (float)x);
                            maxLimits.Y = Math.Max(maxLimits.Y, (float)y);
                        }
                    }
                }
            }

            glyphSize = new SizeF(maxLimits.X - minLimits.X, maxLimits.Y - minLimits.Y);
            glyphOrigin.X = minLimits.X;
            glyphOrigin.Y = minLimits.Y;
            if (maxLimits.X < minLimits.X)
            {
                glyphSize.Width = glyphBounds.Width;
                glyphOrigin.X = 0.0f;
            }
            if (maxLimits.Y < minLimits.Y)
            {
                glyphSize.Height = glyphBounds.Height;
                glyphOrigin.Y = 0.0f;
            }
            glyphSize.Width = (float)Math.Round(glyphSize.Width);
            glyphSize.Height = (float)Math.Round(glyphSize.Height);
            glyphBounds.Width = (float)Math.Round((double)glyphBounds.Width);
            glyphBounds.Height = (float)Math.Round((double)glyphBounds.Height);

            // Under ClearTypeGridFit every size is reduced by one pixel after rounding.
            if (graphics.TextRenderingHint == TextRenderingHint.ClearTypeGridFit)
            {
                glyphSize.Width -= 1f;
                glyphSize.Height -= 1f;
                glyphBounds.Width -= 1f;
                glyphBounds.Height -= 1f;
            }
        }

        /// <summary>
        /// A space returns early with its size set to the bounds, before rounding and the ClearType
        /// adjustment, and glyphOrigin keeps whatever value it held. Otherwise four step-halving
        /// searches find the ink edges instead of testing every pixel. Each probe steps toward the
        /// edge after hitting ink and away from it after missing, and stops when the rounded step
        /// no longer moves. Example with width 11 and ink in columns 2..8: probes 5, 2, 1, 2, then
        /// stop, so minLimits.X = 2. Math.Round rounds halves to even, so round(2.5) is 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureGlyph(Graphics graphics, string glyph, Font font, ref SizeF glyphSize, ref SizeF glyphBounds, ref PointF glyphOrigin)
        {
            if (UseOldFontRendering)
            {
                MeasureGlyphOriginal(graphics, glyph, font, ref glyphSize, ref glyphBounds, ref glyphOrigin);
                return;
            }

            glyphBounds = graphics.MeasureString(glyph, font);
            glyphBounds.Width = MeasureDisplayStringWidth(graphics, glyph, font);
            if (glyph == " ")
            {
                glyphSize.Width = glyphBounds.Width;
                glyphSize.Height = glyphBounds.Height;
                return;
            }

            Point minLimits = new Point(10000, 10000);
            Point maxLimits = new Point(0, 0);
            using (var bitmapImage = new Bitmap((int)glyphBounds.Width + 1, (int)glyphBounds.Height + 1))
            using (var graphics1 = Graphics.FromImage(bitmapImage))
            {
                graphics1.TextContrast = graphics.TextContrast;
                graphics1.TextRenderingHint = graphics.TextRenderingHint;
                graphics1.SmoothingMode = graphics.SmoothingMode;
                graphics1.FillRectangle(Brushes.Transparent, 0, 0, bitmapImage.Width, bitmapImage.Height);
                graphics1.DrawString(glyph, font, Brushes.White, PointF.Empty);

                // Search for the left most column holding a pixel.
                bool foundPixel = false;
                // Only the first ink pixel of each probed column is recorded, so the Y values
                // gathered here are just starting estimates that the row searches refine.
                float found = bitmapImage.Width - 1;
                float mod = found / 2f;
                int x = (int)Math.Round(mod);
                int next;
                while (true)
                {
                    for (int y = 0; y < bitmapImage.Height; y++)
                    {
                        Color c = bitmapImage.GetPixel(x, y);
                        foundPixel = c.A != 0;
                        if (foundPixel)
                        {
                            minLimits.X = Math.Min(minLimits.X, x);
                            maxLimits.Y = Math.Max(maxLimits.Y, y);
                            minLimits.Y = Math.Min(minLimits.Y, y);
                            break;
                        }
                    }

                    mod /= 2f;
                    next = (int)Math.Round(foundPixel ? x - mod : x + mod);
                    if (x == next)
                        break;
                    x = next;
                    foundPixel = false;
                }

                // Search for the right most column holding a pixel.
                foundPixel = false;
                found = bitmapImage.Width - 1;
                mod = found / 2f;
                x = (int)Math.Round(mod);
                while (true)
                {
                    for (int y = 0; y < bitmapImage.Height; y++)
                    {
                        Color c = bitmapImage.GetPixel(x, y);
                        foundPixel = c.A != 0;
                        if (foundPixel)
                        {
                            maxLimits.X = Math.Max(maxLimits.X, x);
                            maxLimits.Y = Math.Max(maxLimits.Y, y);
                            minLimits.Y = Math.Min(minLimits.Y, y);
                            break;
                        }
                    }

                    mod /= 2f;
                    next = (int)Math.Round(foundPixel ? x + mod : x - mod);
                    if (x == next)
                        break;
                    x = next;
                    foundPixel = false;
                }

                // Search for the top most row holding a pixel.
                foundPixel = false;
                // The top-row search starts halfway between row 0 and the highest ink seen so far,
                // and tests only columns inside the found horizontal span. If the column searches
                // found no ink, minLimits.X is still 10000 and maxLimits.X is 0, so no pixel is
                // tested; row just drifts until the step rounds to zero, and the fallback below
                // applies.
                found = minLimits.Y;
                mod = found / 2f;
                int row = (int)Math.Round(mod);
                while (true)
                {
                    for (int column = minLimits.X; column <= maxLimits.X; column++)
                    {
                        Color c = bitmapImage.GetPixel(column, row);
                        foundPixel = c.A != 0;
                        if (foundPixel)
                        {
                            minLimits.Y = Math.Min(minLimits.Y, row);
                            break;
                        }
                    }

                    mod /= 2f;
                    next = (int)Math.Round(foundPixel ? row - mod : row + mod);
                    if (row == next)
                        break;
                    row = next;
                    foundPixel = false;
                }

                // Search for the bottom most row holding a pixel.
                foundPixel = false;
                // The bottom-row search starts at the middle row and moves down after each hit.
                found = bitmapImage.Height - 1;
                mod = found / 2f;
                row = (int)Math.Round(mod);
                while (true)
                {
                    for (int column = minLimits.X; column <= maxLimits.X; column++)
                    {
                        Color c = bitmapImage.GetPixel(column, row);
                        foundPixel = c.A != 0;
                        if (foundPixel)
                        {
                            maxLimits.Y = Math.Max(maxLimits.Y, row);
                            break;
                        }
                    }

                    mod /= 2f;
                    next = (int)Math.Round(foundPixel ? row + mod : row - mod);
                    if (row == next)
                        break;
                    row = next;
                    foundPixel = false;
                }
            }

            // The +1 counts both edge pixels: ink in columns 2..8 gives width 7.
            glyphSize = new SizeF(maxLimits.X - minLimits.X + 1, maxLimits.Y - minLimits.Y + 1);
            glyphOrigin.X = minLimits.X;
            glyphOrigin.Y = minLimits.Y;

            if (maxLimits.X < minLimits.X)
            {
                glyphSize.Width = glyphBounds.Width;
                glyphOrigin.X = 0.0f;
            }
            if (maxLimits.Y < minLimits.Y)
            {
                glyphSize.Height = glyphBounds.Height;
                glyphOrigin.Y = 0.0f;
            }

            glyphSize.Width = (float)Math.Round(glyphSize.Width);
            glyphSize.Height = (float)Math.Round(glyphSize.Height);
            glyphBounds.Width = (float)Math.Round(glyphBounds.Width);
            glyphBounds.Height = (float)Math.Round(glyphBounds.Height);

            if (graphics.TextRenderingHint == TextRenderingHint.ClearTypeGridFit)
            {
                glyphSize.Width -= 1f;
                glyphSize.Height -= 1f;
                glyphBounds.Width -= 1f;
                glyphBounds.Height -= 1f;
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureText(Graphics graphics, string text, bool antiAlias, Font font, ref SizeF textSize, ref SizeF textBounds)
        {
            if (antiAlias)
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            else
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            MeasureText(graphics, text, font, ref textSize, ref textBounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureText(Graphics graphics, string text, Font font, ref SizeF textSize, ref SizeF textBounds)
        {
            MeasureText(graphics, text, font, ref textSize, ref textBounds, new List<float>());
        }
        /// <summary>
        /// Sums per-character ink widths, adding 3 (letter spacing times 3) after every glyph, the
        /// last included, and keeps the tallest ink height. Two glyphs 5 and 6 wide give 5 + 3 + 6
        /// + 3 = 17. textSize is reset, but textBounds is not, so bounds add onto the caller's
        /// value. textGlyphWidths is appended to without clearing and holds widths without spacing.
        /// Each char is measured alone, so a surrogate pair is measured as two halves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureText(Graphics graphics, string text, Font font, ref SizeF textSize, ref SizeF textBounds, List<float> textGlyphWidths)
        {
            SizeF glyphSize = new SizeF();
            SizeF glyphBounds = new SizeF();
            PointF glyphOrigin = new PointF();
            textSize = SizeF.Empty;
            float _letterSpacing = 1.0f;
            foreach (char glyph in text)
            {
                // A space leaves glyphOrigin unchanged, but this loop does not read the origin, so
                // the stale value has no effect here.
                MeasureGlyph(graphics, glyph.ToString(), font, ref glyphSize, ref glyphBounds, ref glyphOrigin);
                textSize.Width += glyphSize.Width;
                textSize.Height = Math.Max(textSize.Height, glyphSize.Height);
                textBounds.Width += glyphBounds.Width;
                textBounds.Height = Math.Max(textBounds.Height, glyphBounds.Height);
                textGlyphWidths.Add(glyphSize.Width);
                textSize.Width += _letterSpacing * 3;
            }
        }


    }
}
