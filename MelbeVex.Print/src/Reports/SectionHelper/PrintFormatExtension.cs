/*
 * Static extension methods that turn report values (decimals, integers, booleans, dates, time
 * spans and an optional grade) into short strings for printed reports. Most of them use the
 * invariant culture, so the output does not change with the machine's locale. Several of them
 * print zero or null as "-" or as an empty string, so the report shows a blank or dashed cell
 * instead of a number.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;
using System.Globalization;

namespace MelbeVex.Print.Reports.SectionHelper
{
    internal static class PrintFormatExtension
    {
        public static string ToFactor(this decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static string ToGradeOfExecutions(this GradeOfExecution? gradeOfExecution)
        {
            // A null grade prints "-". Otherwise the enum's underlying integer is printed, so a
            // grade whose integer value is 3 prints "3".
            return gradeOfExecution == null ? "-" : ((int)gradeOfExecution).ToString();
        }

        public static string ToPrintBoolean(this bool value)
        {
            return value ? "y" : "n";
        }

        public static string ToPrintComponentScore(this decimal? value)
        {
            // Null and zero both print "-". Other values get exactly two decimals and at least one
            // integer digit, so 5.5 gives "5.50" and 0.25 gives "0.25".
            return value == null || value == 0 ? "-" : value.Value.ToString("##0.00", CultureInfo.InvariantCulture);
        }

        public static string ToPrintDate(this DateTime? value)
        {
            // A missing date prints as an empty string, not as a placeholder.
            return value == null ? string.Empty : ToPrintDate(value.Value);
        }

        public static string ToPrintDate(this DateTime value)
        {
            // Prints a four-digit year, then a two-digit month and a two-digit day, with no
            // separators.
            return value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static string ToPrintDeduction(this decimal value)
        {
            return value == 0 ? "0.00" : value.ToString("#0.00", CultureInfo.InvariantCulture);
        }

        public static string ToPrintDeductionNegative(this decimal value)
        {
            // For positive input, the literal minus in the pattern is placed before the magnitude,
            // so 1.5 prints "-1.50". Zero is handled separately and stays "0.00" with no sign.
            return value == 0 ? "0.00" : value.ToString("-#0.00", CultureInfo.InvariantCulture);
        }

        public static string ToPrintGoe(this int value)
        {
            return value.ToString("0", CultureInfo.InvariantCulture);
        }

        public static string ToPrintHoursMinutesSeconds(this TimeSpan value)
        {
            // hh is the hours part of the span, from 0 to 23, so whole days are dropped: 1 day and
            // 2 hours prints "02:00:00".
            return value.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
        }

        public static string ToPrintId(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToPrintMinutesSeconds(this TimeSpan value)
        {
            // Only the minutes part and the zero-padded seconds are printed, so 2 minutes 5
            // seconds gives "2:05", and any hours are dropped.
            return value.ToString(@"m\:ss", CultureInfo.InvariantCulture);
        }

        public static string ToPrintRank(this int value)
        {
            // A rank of 0 prints as an empty string. Other ranks print as plain digits.
            return value == 0 ? string.Empty : value.ToString("#", CultureInfo.InvariantCulture);
        }

        public static string ToPrintRankPoints(this decimal value)
        {
            // The pattern has no decimal part, so fractions are rounded to a whole number: 12.6
            // gives "13". A nonzero value below 0.5 also prints as an empty string, because "#"
            // prints nothing for a zero digit.
            return value == decimal.Zero ? string.Empty : value.ToString("####", CultureInfo.InvariantCulture);
        }

        public static string ToPrintRankPoints(this int value)
        {
            return value == 0 ? string.Empty : value.ToString("####", CultureInfo.InvariantCulture);
        }

        public static string ToPrintScore(this decimal value)
        {
            // Zero is blanked here. ToPrintScoreWithZero prints the same pattern but keeps zero as
            // "0.00".
            return value == decimal.Zero ? string.Empty : value.ToString("##0.00", CultureInfo.InvariantCulture);
        }

        public static string ToPrintScoreWithZero(this decimal value)
        {
            return value.ToString("##0.00", CultureInfo.InvariantCulture);
        }

        public static string ToPrintSortOrder(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToPrintTime(this DateTime value)
        {
            // The invariant short time pattern is 24-hour "HH:mm", so 2:05 pm prints "14:05".
            return value.ToString("t", CultureInfo.InvariantCulture);
        }

        public static string ToPrintTime(this DateTime? value)
        {
            // A missing time prints as an empty string.
            if (value == null)
            {
                return string.Empty;
            }
            else
            {
                return ToPrintTime(value.Value);
            }
        }
    }
}
