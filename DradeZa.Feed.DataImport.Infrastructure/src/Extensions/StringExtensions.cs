using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Null or whitespace gives nothing; empty parts are dropped before trimming, so "a, ,b"
        /// still yields a blank item.
        /// </summary>
        public static IEnumerable<string> SeparateBy(this string s, char separatorChar)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                yield break;
            }

            foreach (var p in s.Split(new [] { separatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                yield return p.Trim();
            }
        }

        /// <summary>
        /// Parsing uses the current culture; null or unparsable input gives defaultValue.
        /// </summary>
        public static int ParseInt(this string s, int defaultValue = 0)
        {
            if (s is null) return defaultValue;
            return int.TryParse(s, out var result) ? result : defaultValue;
        }

        public static string FormatString(this string s, params object[] placeHolders)
            => string.Format(s, placeHolders);

        public static bool AreEqualIgnoreCase(this string @string, string otherString)
        {
            // Two nulls count as equal, while a single null never equals anything.
            if (@string is null && otherString is null) return true;
            return @string?.Equals(otherString, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        /// <summary>
        /// Return <paramref name="s"/> without numbers. For example, "A1" returns "A". Returns <paramref name="s"/> if
        /// that string is null.
        /// </summary>
        public static string WithoutDigits(this string s)
            => s == null
                ? s
                : new string(s.Where(predicate => !char.IsNumber(predicate)).ToArray());

        /// <summary>
        /// Returns a boolean evaluating whether the string <paramref name="s"/> has the value "Y".
        /// </summary>
        public static bool IsTruth(this string s)
        {
            // Null counts as false, and "y" matches as well as "Y".
            return Definitions.Truthness.YES.Equals(s ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
