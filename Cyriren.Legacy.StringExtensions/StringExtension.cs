/*
 * Text cleanups. FirstCharToUpper returns null or empty text unchanged, while the digit filters
 * treat null as empty and so return an empty string. char.IsDigit also keeps non-ASCII decimal
 * digits.
 */
using System.Linq;

namespace Cyriren.Legacy.StringExtensions
{
    public static class StringExtension
    {
        public static string FirstCharToUpper(this string value) =>
            string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value.Substring(1);

        public static string OnlyNumbers(this string value) =>
            new string((value ?? string.Empty).Where(char.IsDigit).ToArray());

        public static string OnlyNumbersOrWhiteSpace(this string value) =>
            new string((value ?? string.Empty).Where(c => char.IsDigit(c) || char.IsWhiteSpace(c)).ToArray());
    }
}
