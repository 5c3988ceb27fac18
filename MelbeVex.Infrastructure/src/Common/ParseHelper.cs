/*
 * Parses an int, returning defaultValue (0 unless given) for null, blank, non-numeric or
 * out-of-range text.
 */
namespace MelbeVex.Infrastructure.Common
{
    public static class ParseHelper
    {
        public static int ParseInteger(string value, int defaultValue = 0)
        {
            int number;
            return int.TryParse(value, out number) ? number : defaultValue;
        }
    }
}
