/*
 * Formats dates, deductions, points, ranks and scores into the fixed strings that generated pages
 * show. The date and decimal formats use the invariant culture, so separators do not follow the
 * host machine's locale.
 */
using System;
using System.Globalization;
using MelbeVex.Infrastructure.Extensions;

namespace MelbeVex.Website.Extension;

static class WebsiteFormatExtension
{
    public static string ToWebsiteDate(this DateTime value)
    {
        return value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
    }
    
    public static string ToWebsiteDateWithTime(this DateTime value)
    {
        return value.ToString("dd.MM.yyyy HH:mm (UTC zzz)", CultureInfo.InvariantCulture);
    }
    
    public static string ToWebsiteDeduction(this decimal value)
    {
        // Zero gets a literal "0.00"; any other value prints its absolute value, so a deduction of
        // -2.5 renders as "2.50".
        if (value != 0.0M)
        {
            return Math.Abs(value).ToString("#0.00", CultureInfo.InvariantCulture);
        }
            
        return "0.00";
    }
    
    public static string ToWebsitePoints(this int rank)
    {
        // A zero renders as an empty cell instead of "0".
        return rank != 0 ? rank.ToString() : string.Empty;
    }
    
    public static string ToWebsiteRank(this int rank)
    {
        return rank != 0 ? rank.ToString() : string.Empty;
    }
    
    public static string ToWebsiteScore(this decimal value)
    {
        // The "##0.00" format keeps at least one integer digit and two decimals: 0 gives "0.00",
        // 123.456 gives "123.46".
        return value.ToString("##0.00", CultureInfo.InvariantCulture);
    }

    public static string ToWebsiteTimeZone(this DateTime value)
    {
        return value.ToString("zzz", CultureInfo.InvariantCulture);
    }
}
