/*
 * Formats dates in the sortable pattern and decides from a stored timestamp string whether a
 * participant has been silent longer than a given number of seconds.
 */
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using System.Globalization;

namespace DradeZa.Feed.Services.Extensions
{
    internal static class DateTimeExtensions
    {
        public static string FormatSTDateTimeFormat(this DateTime dateTime)
        {
            // The "s" standard format gives year-month-day, a T, then hours:minutes:seconds, with
            // no fraction or offset.
            return $"{dateTime:s}";
        }

        public static bool IsParticipantInactive(this string? dateTimeString, double maxSecondsOfInactivity)
        {
            // A missing or unparsable timestamp counts as inactive, and AdjustToUniversal turns
            // the parsed value into UTC so it can be compared with UtcNow.
            if (dateTimeString is null || !DateTime.TryParse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var parsedDate))
            {
                return true;
            }
            var diffInSeconds = DateTime.UtcNow.Subtract(parsedDate).TotalSeconds;
            // Example: last seen 90 seconds ago with a limit of 60 gives 90 > 60, so the
            // participant is inactive; exactly 60 still counts as active.
            return diffInSeconds > maxSecondsOfInactivity;
        }
    }
}
