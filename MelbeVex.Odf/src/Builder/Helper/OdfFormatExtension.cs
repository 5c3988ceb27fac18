/*
 * Extension methods that write deductions, ranks, points, scores and counters as invariant-culture
 * strings. Several of them map zero to a fixed value.
 */
using System;
using System.Globalization;

namespace MelbeVex.Odf.Builder.Helper;

public static class OdfFormatExtension
{
    public static string ToOdfDeduction(this decimal value)
    {
        // A deduction is always written with a minus sign, so 1.5 and -1.5 both give -1.50; zero
        // gives 0.00 with no sign.
        return value == 0 ? "0.00" : Math.Abs(value).ToString("-#0.00", CultureInfo.InvariantCulture);
    }

    public static string ToOdfMedalRank(this int value)
    {
        // Zero gives null rather than "0".
        return value == 0 ? null : value.ToString("#0", CultureInfo.InvariantCulture);
    }

    public static string ToOdfPoints(this int value)
    {
        // The # pattern prints nothing for zero, so 0 gives an empty string.
        return value.ToString("#", CultureInfo.InvariantCulture);
    }

    public static string ToOdfPoints(this decimal value)
    {
        // Besides zero giving an empty string, fractions round to whole numbers, so 2.5 gives 3.
        return value.ToString("#", CultureInfo.InvariantCulture);
    }

    public static string ToOdfRank(this int value)
    {
        return value.ToString("#0", CultureInfo.InvariantCulture);
    }

    public static string ToOdfScore(this decimal value)
    {
        // At least one integer digit and exactly two decimals: 0 gives 0.00 and 12.345 gives
        // 12.35.
        return value.ToString("##0.00", CultureInfo.InvariantCulture);
    }

    public static string ToOdfSessionNumber(this int value)
    {
        // Pads to two digits, so 3 gives 03.
        return value.ToString("00", CultureInfo.InvariantCulture);
    }

    public static string ToOdfSortOrder(this int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string ToOdfStatistic(this int value)
    {
        return value == 0 ? "" : value.ToString("#0", CultureInfo.InvariantCulture);
    }
}
