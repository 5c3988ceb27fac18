/*
 * Formats an int as a culture-invariant string, so sort orders print the same digits under any
 * locale.
 */
using System.Globalization;

namespace MelbeVex.ScoringInterface.Extension
{
    public static class ScoringFormatExtension
    {
        public static string ToScoringSortOrder(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
