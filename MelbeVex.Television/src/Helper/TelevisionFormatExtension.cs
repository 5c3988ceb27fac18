using System;
using System.Globalization;

namespace MelbeVex.Television.Helper
{
    public static class TelevisionFormatExtension
    {
        public static string ToTvDeduction(this decimal value)
        {
            // Any nonzero value is shown as a negative number regardless of sign: 1.5 and -1.5
            // both give "-1.50"; zero gives "0.00" with no minus.
            return value == 0 ? "0.00" : Math.Abs(value).ToString("-#0.00", CultureInfo.InvariantCulture);
        }

        public static string ToTvRank(this int value)
        {
            return value.ToString("#0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Represents a numeric value formatter for scores with two decimal places.
        /// Used for score display on the TV screen.
        /// </summary>
        public static string ToTvScore(this decimal value)
        {
            // Zero gives an empty string rather than "0.00"; 7.5 gives "7.50" and 0.25 gives
            // "0.25".
            return value != 0 ? value.ToString("##0.00", CultureInfo.InvariantCulture) : string.Empty;
        }

        public static string ToTvBirthdate(this DateTime? value)
        {
            if (!value.HasValue)
            {
                return "";
            }
            // Uses the current culture here, unlike the other formatters, which use the invariant
            // culture.
            return value.Value.ToString("yyyy-MM-dd");
        }
    }
}
