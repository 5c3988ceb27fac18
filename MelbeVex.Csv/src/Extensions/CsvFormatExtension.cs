/*
 * Formats decimals for CSV with two decimals and a leading zero, e.g. 0.5 becomes "0.50".
 */
using System.Globalization;

namespace MelbeVex.Csv.Extensions
{
    internal static class CsvFormatExtension
    {
        public static string ToCsvScoreWithZero(this decimal value)
        {
            return  value.ToString("##0.00", CultureInfo.InvariantCulture);
        }
    }
}
