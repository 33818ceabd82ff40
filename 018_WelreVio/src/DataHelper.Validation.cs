/*
 * Checks and repairs identifier strings. IsValidIdentifier reports the first broken rule as a
 * translated reason, and ValidateIdentifier turns that reason into a FormatException.
 * SanitizeIdentifier coerces arbitrary text into a legal form. MakeUniqueIdentifier appends a
 * three-digit counter until the caller's predicate reports the name as unused.
 */
using System;
using System.Linq;
using Amr;
using ZENLEVIO.Common;
using String = Amr.String;

namespace WelreVio
{
    public static partial class DataHelper
    {
        public static int NameCharacterLimit { get { return 100; } }
        public static bool IsValidIdentifier(string value, out string failureReason)
        {
            if(string.IsNullOrEmpty(value))
            {
                failureReason = Translator.Tr("Identifier must not be an empty string.");
                return false;
            }

            const int charactersLimit = 100;
            if(value.Length > charactersLimit)
            {
                failureReason = Translator.Tr("Identifier length must not exceed {0}.", charactersLimit);
                return false;
            }

            // char.IsLetterOrDigit accepts Unicode letters and digits, so names containing
            // accented letters pass this check.
            if(value.Any(c => !char.IsLetterOrDigit(c) && c != '_'))
            {
                failureReason = Translator.Tr("Identifier contains forbidden characters. Only letters, digits and underscores are allowed.");
                return false;
            }

            // This is reached only when every character is a letter, digit or underscore, so a
            // leading digit is the only thing that fails here.
            char firstChar = value[0];
            if(!char.IsLetter(firstChar) && firstChar != '_')
            {
                failureReason = Translator.Tr("Identifier must start with either a letter or an underscore.");
                return false;
            }

            failureReason = null;
            return true;
        }

        public static string SanitizeIdentifier(string value)
        {
            // The cap is NameCharacterLimit minus 5, which is 95. A 96-character input becomes
            // Unknown instead of being truncated.
            if(string.IsNullOrWhiteSpace(value) || value.Length > NameCharacterLimit - 5)
                return "Unknown";

            char firstChar = value[0];
            // The underscore is prefixed rather than replacing the first character, so 3d becomes
            // _3d.
            if(!char.IsLetter(firstChar) && firstChar != '_')
                value = '_' + value;

            if(value.Any(c => !char.IsLetterOrDigit(c) && c != '_'))
            {
                char[] characters = value.ToCharArray();
                for(int i = 0; i < characters.Length; i++)
                    if(!char.IsLetterOrDigit(characters[i]) && characters[i] != '_')
                        characters[i] = '_';
                value = new string(characters);
            }

            return value;
        }

        public static void ValidateIdentifier(string value)
        {
            string failureReason;
            if(!IsValidIdentifier(value, out failureReason))
                throw new FormatException(failureReason);
        }

        public static string MakeUniqueIdentifier(string usedIdentifier, Predicate<string> identifierUsedPredicate)
        {
            // Trailing digits are removed first so the counter replaces an existing one. For
            // example, Name007 becomes Name and candidates start at Name001. The loop condition
            // keeps at least one character.
            while(usedIdentifier.Length > 1 && char.IsNumber(usedIdentifier, usedIdentifier.Length - 1))
                usedIdentifier = usedIdentifier.Substring(0, usedIdentifier.Length - 1);

            // Only 999 candidates, 001 to 999, are tried before the exception is thrown.
            for(int i = 1; i < 1000; ++i)
            {
                string candidate = usedIdentifier + i.ToString("000");
                if(!identifierUsedPredicate(candidate))
                    return candidate;
            }
            throw new InvalidOperationException("Unable to find unique identifier.");
        }

    }
}
