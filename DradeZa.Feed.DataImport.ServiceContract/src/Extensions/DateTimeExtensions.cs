/*
 * Converts between .NET date values and the feed's BaseDateTime and BaseMeasurementDateTime
 * transports, which carry a date as a string. Outgoing conversions write the fixed pattern
 * yyyy-MM-ddTHH:mm:ss in the invariant culture, or pass a non-blank string through, and return
 * null for MinValue or blank input so that an absent date yields no transport. Incoming
 * conversions parse the string back into a nullable DateTime, and ToTimeSpan decodes a fixed-width
 * digit string into a time.
 */
using DradeZa.Feed.ServiceContract;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    public static class DateTimeExtensions
    {
        public static BaseDateTime ToBaseDateTimeTransport(this DateTime dateTime)
        {
            // MinValue stands for no date, so no transport is produced; the format also drops
            // fractional seconds.
            if (dateTime.Equals(DateTime.MinValue)) return null;

            return new BaseDateTime
            {
                DateTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
            };
        }

        public static BaseDateTime ToBaseDateTimeTransport(this DateTimeOffset dateTime)
        {
            if (dateTime.Equals(DateTimeOffset.MinValue))
                return null;

            return new BaseDateTime
            {
                DateTime = dateTime.LocalDateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
            };
        }

        public static BaseDateTime ToBaseDateTimeTransport(this string dateTime)
        {
            if (string.IsNullOrWhiteSpace(dateTime)) return null;

            return new BaseDateTime
            {
                DateTime = dateTime
            };
        }

        public static BaseMeasurementDateTime ToBaseMeasurementDateTimeTransport(this DateTime dateTime)
        {
            if (dateTime.Equals(DateTime.MinValue)) return null;

            return new BaseMeasurementDateTime
            {
                DateTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
            };
        }

        public static BaseMeasurementDateTime ToBaseMeasurementDateTimeTransport(this string dateTime)
        {
            if (string.IsNullOrWhiteSpace(dateTime)) return null;

            return new BaseMeasurementDateTime
            {
                DateTime = dateTime
            };
        }

        public static DateTime? ToDateTime(this string date)
        {
            // TryParse without a format provider follows the current culture, so parsing is not
            // tied to the pattern written above.
            if (!string.IsNullOrWhiteSpace(date) && DateTime.TryParse(date, out var dateTime))
            {
                return dateTime;
            }

            return null;
        }

        public static DateTime? ToDateTime(this BaseDateTime baseTimeTransport)
        {
            // A null transport gives a null string, which TryParse rejects, so the result is null
            // rather than an exception.
            if (DateTime.TryParse(baseTimeTransport?.DateTime, out var dateTime))
            {
                return dateTime;
            }

            return null;
        }
        public static DateTime? ToDateTime(this BaseMeasurementDateTime baseMeasurementTimeTransport)
        {
            if (DateTime.TryParse(baseMeasurementTimeTransport?.DateTime, out var dateTime))
            {
                return dateTime;
            }
            return null;
        }

        private static DateTime _unixTimestampReferenceTime = new DateTime(1970, 1, 1);

        public static TimeSpan? ToTimeSpan(this string timeExpression)
        {
            if (string.IsNullOrEmpty(timeExpression))
                return null;

            // Exactly nine digits are required, read as HHmmssfff: for example, "013005250" gives
            // 1 h 30 min 5 s 250 ms.
            if (!new Regex(@"^\d{9}$").IsMatch(timeExpression))
                return null;

            int hours = int.Parse(timeExpression.Substring(0, 2));
            int minutes = int.Parse(timeExpression.Substring(2, 2));
            int seconds = int.Parse(timeExpression.Substring(4, 2));
            int milliSeconds = int.Parse(timeExpression.Substring(6, 3));

            // The fields are not range-checked, and TimeSpan adds them up, so minutes of 75 become
            // 1 h 15 min.
            return new TimeSpan(0, hours, minutes, seconds, milliSeconds);
        }
    }
}
