/*
 * Extension methods that render deductions, scores, ranks and birthdates as fixed-format
 * scoreboard strings.
 */
using System;
using System.Globalization;

namespace MelbeVex.ScoreBoard.Helper;

public static class ScoreboardFormatExtension
{
    public static string ToScbDeduction(this decimal value)
    {
        // Zero gives "0.00". Otherwise the literal minus in the format is put before the absolute
        // value, so 1.5 and -1.5 both give "-1.50".
        return value == 0.0m ? "0.00" : Math.Abs(value).ToString("-#0.00", CultureInfo.InvariantCulture);
    }

    public static string ToScbScore(this decimal value)
    {
        // A zero score renders empty rather than "0.00", and 85.5 gives "85.50".
        return value == 0.0m ? string.Empty : value.ToString("##0.00", CultureInfo.InvariantCulture);
    }

    public static string ToScbRank(this int value)
    {
        return value.ToString("#0", CultureInfo.InvariantCulture);
    }

    public static string ToScbBirthdate(this DateTime? value)
    {
        if (value == null)
        {
            return "";
        }

        // Unlike the other methods, this one formats with the current culture.
        return value.Value.ToString("yyyy-MM-dd");
    }
}
