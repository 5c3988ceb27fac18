/*
 * Parses OSIS text values with the invariant culture and any number style, returning zero instead
 * of throwing when the text is null or cannot be parsed.
 */
using System.Globalization;

namespace MelbeVex.Osis.Mapper
{
    public static class OsisFormatExtension
    {
        public static decimal ToOsisDecimal(this string value)
        {
            decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result);
            return result;
        }

        public static int ToOsisInt(this string value)
        {
            int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result);
            return result;
        }
    }
}
