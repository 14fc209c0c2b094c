/*
 * Provides a named item with an id and a color whose sort order is natural. Names are split into a
 * letter prefix, a leading number and a trailing part, so Chapter 2 comes before Chapter 10. A
 * second, static class replaces every character of an id that is not a letter or a number.
 */
using System;
using System.Text;
using System.Globalization;
using System.Threading;

namespace SyleVia.BookData
{
    public class sdf3423dsfsd : IComparable
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public string Color { get; set; }

        public sdf3423dsfsd(string Name, string id)
        {
            this.Name = Name;
            this.ID = id;
        }
        /// <summary>
        /// Returns the name as the display text.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }

        /// <summary>
        /// Both names are parsed the same way. Spaces are removed; letters up to the first number
        /// form the prefix, the digits after it form the number, and the rest, without punctuation,
        /// forms the suffix. The prefix is compared by culture first, then the number, then the
        /// suffix.
        /// </summary>
        int IComparable.CompareTo(object x)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            string name = Name;
            string otherName = ((sdf3423dsfsd)x).Name;

            StringBuilder letters =
                        new StringBuilder();
            StringBuilder digits = new StringBuilder();

            // For " Vol 12-b " the cleaned text is Vol12-b, giving prefix Vol, number 12 and
            // suffix b.
            string cleaned = name.Trim().Replace(" ", "");

            char[] chars = cleaned.ToCharArray();
            int i = 0;
            for (i = 0; i < chars.Length; i++)
            {
                // char.IsNumber also matches non-ASCII numerals. Such a numeral ends the prefix
                // here, but the digit loop below accepts only 0 to 9, so it falls into the suffix.
                if (char.IsNumber(chars[i]))
                {
                    break;
                }

                if (!char.IsPunctuation(chars[i]) &&
                   !char.IsSeparator(chars[i]) &&
                   !char.IsWhiteSpace(chars[i]) &&
                   !char.IsControl(chars[i])
                   )
                {
                    letters.Append(chars[i]);
                }
            }
            string prefix;
            // A name with no letters before its first number gets a null prefix. string.Compare
            // orders null before any string, so such names come first.
            if (letters.Length > 0)
            {
                prefix = letters.ToString();
            }
            else
            {
                prefix = null;
            }
            letters.Clear();


            for (; i < chars.Length; i++)
            {
                if (chars[i] < '0' || chars[i] > '9')
                {
                    break;
                }

                digits.Append(chars[i]);
            }


            long number;

            // No digits gives -1, so a name without a number sorts before one numbered 0 with the
            // same prefix.
            if (digits.Length <= 0)
            {
                number = -1;
            }
            else
            {
                // Up to 18 digits always fit in a long. Longer runs are cut to their first 17
                // digits before parsing, so twenty 1s parse as seventeen 1s.
                if (digits.Length <= 18)
                {
                    number = long.Parse(digits.ToString());
                }
                else
                {
                    number = long.Parse(
                         digits.ToString().Substring(0, 17
                                 ));
                }
            }
            // The suffix starts right after the digits and may hold letters, more digits or
            // symbols. Only punctuation, separators, whitespace and control characters are dropped
            // from it.
            var suffix = cleaned.Substring(i);
            char[] suffixChars = suffix.ToCharArray();
            i = 0;
            for (; i < suffixChars.Length; i++)
            {

                if (!char.IsPunctuation(suffixChars[i]) &&
                   !char.IsSeparator(suffixChars[i]) &&
                   !char.IsWhiteSpace(suffixChars[i]) &&
                   !char.IsControl(suffixChars[i])
                   )
                {
                    letters.Append(suffixChars[i]);
                }
            }
            if (letters.Length > 0)
            {
                suffix = letters.ToString();
            }
            else
            {
                suffix = null;
            }
            letters.Clear();

            // The other name goes through the same steps. digits is cleared first because it still
            // holds this name's number.
            string otherCleaned = otherName.Trim().Replace(" ", "");

            char[] otherChars = otherCleaned.ToCharArray();
            i = 0;
            for (i = 0; i < otherChars.Length; i++)
            {
                if (char.IsNumber(otherChars[i]))
                {
                    break;
                }

                if (!char.IsPunctuation(otherChars[i]) &&
                   !char.IsSeparator(otherChars[i]) &&
                   !char.IsWhiteSpace(otherChars[i]) &&
                   !char.IsControl(otherChars[i])
                   )
                {
                    letters.Append(otherChars[i]);
                }
            }
            string otherPrefix;
            if (letters.Length > 0)
            {
                otherPrefix = letters.ToString();
            }
            else
            {
                otherPrefix = null;
            }

            letters.Clear();
            digits.Clear();
            for (; i < otherChars.Length; i++)
            {
                if (otherChars[i] < '0' || otherChars[i] > '9')
                {
                    break;
                }

                digits.Append(otherChars[i]);
            }


            long otherNumber;

            if (digits.Length <= 0)
            {
                otherNumber = -1;
            }
            else
            {
                if (digits.Length <= 18)
                {
                    otherNumber = long.Parse(digits.ToString());
                }
                else
                {
                    otherNumber = long.Parse(
                         digits.ToString().Substring(0, 17
                                 ));
                }
            }
            string otherSuffix = otherCleaned.Substring(i);
            char[] otherSuffixChars = otherSuffix.ToCharArray();
            i = 0;
            for (; i < otherSuffixChars.Length; i++)
            {

                if (!char.IsPunctuation(otherSuffixChars[i]) &&
                   !char.IsSeparator(otherSuffixChars[i]) &&
                   !char.IsWhiteSpace(otherSuffixChars[i]) &&
                   !char.IsControl(otherSuffixChars[i])
                   )
                {
                    letters.Append(otherSuffixChars[i]);
                }
            }
            if (letters.Length > 0)
            {
                otherSuffix = letters.ToString();
            }
            else
            {
                otherSuffix = null;
            }



            int result = string.Compare(prefix, otherPrefix, false, culture);

            // If the strings are not the same, return.
            if (result != 0)
                return result;

            // Both numbers lie between -1 and 18 nines, so the difference cannot overflow a long.
            if ((number - otherNumber) > 0)
            {
                result = 1;
            }
            else if ((number - otherNumber) < 0)
            {
                result = -1;
            }
            else
            {

                result = 0;
            }
            if (result != 0)
                return result;

            // Equal prefixes and numbers fall back to the suffix, where a null suffix comes before
            // any other.
            result = string.Compare(suffix, otherSuffix, false, culture);

            return result;
        }
    }


    /// <summary>
    /// Class has some method to perform cleaning operation on String object.
    /// </summary>
    public static class stringClean
    {
        //
        // Summary:
        //     replaces every character of the id that is not a letter or digit with 'a'
        //
        // Parameters:
        //   id:
        //
        // Returns:
        //     returns id consisting only alphanumeric characters, or null for null
        //
        public static string CleanId(string id)
        {

            if (id != null)
            {
                id.Trim();

                char[] chars = id.ToCharArray();
                int i;
                // For ab-1 c the result is aba1ac. char.IsLetter and char.IsNumber accept
                // non-ASCII letters and numerals, so those are kept.
                for (i = 0; i < chars.Length; i++)
                {
                    if (!char.IsLetter(chars[i]) &&
                        !char.IsNumber(chars[i]))
                    {
                        chars[i] = 'a';
                    }
                }

                return (new string(chars));
            }
            else
            {
                return (null);
            }
        }
    }

}
