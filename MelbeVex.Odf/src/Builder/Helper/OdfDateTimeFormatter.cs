/*
 * Formats dates, date-times and durations as strings with fixed patterns, and parses offset
 * date-time strings back to a DateTime. Each method is a stateless one-line conversion.
 */
using System;

namespace MelbeVex.Odf.Builder.Helper;

public class OdfDateTimeFormatter : IOdfDateTimeFormatter
{
    private const string DateFormat = "yyyy-MM-dd";
    /// <summary>
    /// zzz appends the UTC offset as +hh:mm after the seconds.
    /// </summary>
    private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:sszzz";
    /// <summary>
    /// In a TimeSpan pattern hh is the hours component and days are dropped, so 26 h 3 min 4.5 s
    /// gives 020304500.
    /// </summary>
    private const string TimeFormat = "hhmmssfff";
    /// <summary>
    /// m is only the minutes component, so 75 seconds gives 1:15 but 61 minutes gives 1:00.
    /// </summary>
    private const string TimeFormat2 = "m\\:ss";
    private const string DotedTimeFormat = "hh\\:mm\\:ss\\.fff";
    private const string DotedTimeFormatDateTime = "HH:mm:ss";

    public string GetOdfDate(DateTime datetime)
    {
        return datetime.ToString(DateFormat);
    }

    public string GetOdfDateTimeStringWithOffset(DateTime datetime)
    {
        return datetime.ToString(DateTimeFormat);
    }

    public DateTime GetOdfDateTimeWithOffset(DateTime datetime)
    {
        // Only relabels Kind as Local; the clock value is not converted.
        return DateTime.SpecifyKind(datetime, DateTimeKind.Local);
    }

    public DateTime GetOdfDateTimeWithoutOffset(string dateTime)
    {
        if (!DateTimeOffset.TryParse(dateTime, out var dateTimeOffset))
        {
            // Unparseable input, null included, gives DateTime.MinValue instead of throwing.
            return DateTime.MinValue;
        }

        // Keeps the clock time as written and drops the offset.
        return dateTimeOffset.DateTime;
    }

    public string GetOdfTime(TimeSpan time)
    {
        return time.ToString(TimeFormat);
    }
    public string GetOdfTimeMinutesSeconds(TimeSpan time)
    {
        return time.ToString(TimeFormat2);
    }

    public string GetOdfTimeWithDots(TimeSpan time)
    {
        return time.ToString(DotedTimeFormat);
    }

    public string GetOdfTimeWithDots(DateTime datetime)
    {
        return datetime.ToString(DotedTimeFormatDateTime);
    }
}
