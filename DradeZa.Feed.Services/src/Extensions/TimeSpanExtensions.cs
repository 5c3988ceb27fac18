using System;
using System.Globalization;

namespace DradeZa.Feed.Services.Extensions
{
    internal static class TimeSpanExtensions
    {
        /// <summary>
        /// Invariant constant format ([-][d.]hh:mm:ss[.fffffff]), the same on every machine.
        /// </summary>
        public static string FormatTimeSpan(this TimeSpan value)
        {
            return value.ToString("c", CultureInfo.InvariantCulture);
        }
    }
}
