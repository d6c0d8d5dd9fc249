/*
 * Checks strings against character rules. A bit-flag byte says which kinds of character are
 * allowed: letters, digits, spaces, other characters, a leading digit and emptiness.
 * GetValidationCode builds that byte from booleans, the Allow* helpers read single bits back, and
 * IsStringValid applies the checks in a fixed order, reporting the first failure through its info
 * argument. Separate methods apply fixed name rules or test for one kind of character.
 */
using System;
using System.IO;

namespace Dratavex.Utils
{
    public class StringValidator
    {
        public const byte ALLOW_LETTERS = 0x1;
        public const byte ALLOW_DIGITS = 0x2;
        public const byte ALLOW_SPACES = 0x4;
        public const byte ALLOW_NON_ALPHA_CHARS = 0x8;
        public const byte ALLOW_LEADING_DIGITS = 0x10;
        public const byte ALLOW_EMPTY = 0x20;
        public const byte NO_VALIDATION = 0x0;
        /// <summary>
        /// Equals ALLOW_LETTERS | ALLOW_DIGITS (0x1 | 0x2), so no spaces, other characters, leading
        /// digit or empty string pass.
        /// </summary>
        public const byte LETTERS_DIGITS_ONLY_VALIDATION = 0x3;
        /// <summary>
        /// Sets all five flags below ALLOW_EMPTY (0x1 + 0x2 + 0x4 + 0x8 + 0x10 = 0x1F), so any
        /// string except the empty one passes.
        /// </summary>
        public const byte NOT_EMPTY = 0x1F;

        /// <summary>
        /// This method will be used in Entity Names to encure that we do not have spaces 
        /// non-alphanumeric characters or a leading digit in our entity names.
        /// </summary>
        /// <param name="name">the name being checked</param>
        /// <param name="error">an error if the entity name is not valid.</param>
        public static bool IsValidEntityName(string name, ref string error)
        {
            // The checks run in order and the first failure sets error; for "9a_b" the
            // leading-digit message wins over the underscore.
            if (name.Length == 0)
            {
                error = "Name cannot be an empty string";
                return false;
            }

            if (!Char.IsLetter(name[0]))
            {
                error = "Name must start with a letter";
                return false;
            }

            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    error = "Name must contain only letters and digits";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same three rules and messages as IsValidEntityName.
        /// </summary>
        public static bool IsValidInteractionName(string name, ref string error)
        {
            if (name.Length == 0)
            {
                error = "Name cannot be an empty string";
                return false;
            }

            if (!Char.IsLetter(name[0]))
            {
                error = "Name must start with a letter";
                return false;
            }

            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    error = "Name must contain only letters and digits";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Spaces are tolerated here, so a space alone does not count; a tab or underscore does. An
        /// empty string returns false.
        /// </summary>
        public static bool StringContainsNonAlphaNumericSpaceChars(string pathName)
        {
            bool nonAlphaNumeric_char = false;
            foreach (char c in pathName)
            {
                if (Char.IsLetterOrDigit(c) || c == ' ')
                {
                    continue;
                }
                nonAlphaNumeric_char = true;
                break;
            }
            return nonAlphaNumeric_char;
        }

        /// <summary>
        /// Unlike the method above, a space counts as a non-alphanumeric character here.
        /// </summary>
        public static bool StringContainsNonAlphaNumericChars(string pathName)
        {
            bool nonAlphaNumeric_char = false;

            for (int i = 0; i < pathName.Length; i++)
            {
                char c = pathName[i];
                if (Char.IsLetterOrDigit(c))
                {
                    continue;
                }
                nonAlphaNumeric_char = true;
                break;
            }
            return nonAlphaNumeric_char;
        }

        public static bool StringContainsAtLeastOneLetter(string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (Char.IsLetter(c))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool StringContainsAtLeastOneDigit(string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (Char.IsDigit(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds '*' and '?' to the characters the platform reports as invalid in paths, then
        /// returns true if any of them appears in pathName. The platform's list varies by operating
        /// system.
        /// </summary>
        public static bool StringContainsInvalidPathChars(string pathName)
        {
            string invalidChars = "*?";
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            for (int i = 0; i < invalidPathChars.Length; i++)
            {
                char c = invalidPathChars[i];
                invalidChars += c;
            }
            foreach (char c in invalidChars)
            {
                if (pathName.Contains(c.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsStringValid(string value, byte validationCode)
        {
            string ignoreInfo = "";
            return IsStringValid(value, validationCode, ref ignoreInfo);
        }

        public static bool IsStringValid(string value, byte validationCode, ref string info)
        {
            // A code of 0 skips every check, including the empty check. Because GetValidationCode
            // with all arguments false also yields 0, allowing nothing means validating nothing
            // rather than rejecting everything.
            if (validationCode == NO_VALIDATION)
            {
                return true;
            }

            // The checks run in this order and stop at the first failure. For example, "1 a" with
            // LETTERS_DIGITS_ONLY_VALIDATION (0x3) passes the empty, letter and digit checks and
            // then fails here on the space. The leading-digit check is never reached.
            if (!AllowEmptyString(validationCode) && value.Length == 0)
            {
                info = "string is blank";
                return false;
            }

            if (!AllowLetters(validationCode))
            {
                if (StringContainsAtLeastOneLetter(value))
                {
                    info = "string contains a letter";
                    return false;
                }
            }

            if (!AllowDigits(validationCode))
            {
                if (StringContainsAtLeastOneDigit(value))
                {
                    info = "string contains a digit";
                    return false;
                }
            }

            if (!AllowSpaces(validationCode) && value.Contains(" "))
            {
                info = "string contains a space";
                return false;
            }

            // The space-tolerant helper is used so that spaces are governed only by the
            // ALLOW_SPACES check above.
            if (!AllowNonAlphaCharacters(validationCode))
            {
                if (StringContainsNonAlphaNumericSpaceChars(value))
                {
                    info = "string contains non alpha characters";
                    return false;
                }
            }

            if (!AllowLeadingDigits(validationCode))
            {
                // The length guard is needed because an empty string can reach this point when
                // ALLOW_EMPTY is set.
                if (value.Length > 0)
                {
                    char firstChar = value[0];
                    if (Char.IsDigit(firstChar))
                    {
                        info = "string contains a leading digit";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Return a single byte encoding the validation options into a single byte.
        /// </summary>
        public static byte GetValidationCode(bool allowLetters, bool allowDigits, bool allowSpaces,
            bool allowNonAlphaCharacters, bool allowLeadingDigits, bool allowEmptyString)
        {
            // Each true argument ORs in its flag; for example, letters and digits only gives 0x1 |
            // 0x2 = 0x3.
            byte code = 0;
            if (allowLetters)
            {
                code = (byte)(code | ALLOW_LETTERS);
            }
            if (allowDigits)
            {
                code = (byte)(code | ALLOW_DIGITS);
            }
            if (allowSpaces)
            {
                code = (byte)(code | ALLOW_SPACES);
            }
            if (allowNonAlphaCharacters)
            {
                code = (byte)(code | ALLOW_NON_ALPHA_CHARS);
            }
            if (allowLeadingDigits)
            {
                code = (byte)(code | ALLOW_LEADING_DIGITS);
            }
            if (allowEmptyString)
            {
                code = (byte)(code | ALLOW_EMPTY);
            }
            return code;
        }

        /// <summary>
        /// Each helper masks out one flag and compares it with that flag, so other bits in the code
        /// do not affect the result.
        /// </summary>
        public static bool AllowLetters(byte validationCode) { return (ALLOW_LETTERS & validationCode) == ALLOW_LETTERS; }
        public static bool AllowDigits(byte validationCode) { return (ALLOW_DIGITS & validationCode) == ALLOW_DIGITS; }
        public static bool AllowSpaces(byte validationCode) { return (ALLOW_SPACES & validationCode) == ALLOW_SPACES; }
        public static bool AllowNonAlphaCharacters(byte validationCode) { return (ALLOW_NON_ALPHA_CHARS & validationCode) == ALLOW_NON_ALPHA_CHARS; }
        public static bool AllowLeadingDigits(byte validationCode) { return (ALLOW_LEADING_DIGITS & validationCode) == ALLOW_LEADING_DIGITS; }
        public static bool AllowEmptyString(byte validationCode) { return (ALLOW_EMPTY & validationCode) == ALLOW_EMPTY; }
    }
}
