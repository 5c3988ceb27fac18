/*
 * Converts between the feed's transport date types, which carry their value as a string, and
 * DateTime or DateTimeOffset, and maps VenueLocationTimeZoneKind values to TimeZoneInfo.
 * BaseDateTimeConverter parses the string once in its constructor into a zero-offset value, then
 * projects it to UTC, machine-local or venue zone times. DateTimeConverter goes the other way,
 * formatting a value into a transport object that it creates on first request and then reuses.
 * DateTimeExtensions and DateTimeHandler are thin entry points that build one converter per call.
 * The zone methods rely on GetTimeZoneInfo resolving an enum name to a platform zone.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using EnsureThat;

namespace System
{
    public class BaseDateTimeConverter
    {
        /// <summary>
        /// Null when the transport string was null, empty or unparsable; otherwise it always has a
        /// zero offset, as ConvertToDateTimeOffset stores UtcDateTime.
        /// </summary>
        private DateTimeOffset? _dateTimeOffset;

        public BaseDateTimeConverter(DradeZa.Feed.ServiceContract.BaseDateTime baseDateTime)
        {
            // A null object throws, while an object with a null or bad string yields a converter
            // whose methods return null.
            Ensure.That(baseDateTime, nameof(baseDateTime)).IsNotNull();

            _dateTimeOffset = FromBaseDateTimeTransport(baseDateTime);
        }

        public BaseDateTimeConverter(DradeZa.Feed.ServiceContract.BaseMeasurementDateTime baseDateTime)
        {
            Ensure.That(baseDateTime, nameof(baseDateTime)).IsNotNull();

            _dateTimeOffset = FromBaseDateTimeTransport(baseDateTime);
        }

        public DateTimeOffset? ToDateTimeOffset(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind venueLocationTimeZone)
        {
            // UNDEFINED means no zone, so the stored zero-offset value is returned unchanged.
            if (venueLocationTimeZone == DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind.UNDEFINED
                || !_dateTimeOffset.HasValue)
            {
                return _dateTimeOffset;
            }

            var timeZoneInfo = venueLocationTimeZone.GetTimeZoneInfo();
            // Keeps the stored clock time and attaches the zone's offset at that instant, so 10:00
            // +00:00 with a +02:00 zone becomes 10:00 +02:00.
            var dto = new DateTimeOffset(_dateTimeOffset.Value.DateTime, timeZoneInfo.GetUtcOffset(_dateTimeOffset.Value.UtcDateTime));
            return dto;
        }

        public DateTime? ToDateTime(bool localTime)
        {
            if (!_dateTimeOffset.HasValue)
            {
                return null;
            }

            // LocalDateTime converts to the machine's time zone, not the venue's.
            return localTime ? _dateTimeOffset.Value.LocalDateTime : _dateTimeOffset.Value.UtcDateTime;
        }

        /// <summary>
        /// Treats the stored clock time as venue local time and subtracts that zone's offset: 10:00
        /// at +02:00 gives 08:00. Passing UNDEFINED gives a null zone info, so this path needs a real
        /// venue zone.
        /// </summary>
        public DateTime? ToUtcDateTime(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind timeZoneKind)
        {
            if (!_dateTimeOffset.HasValue)
            {
                return null;
            }

            var timeZoneInfo = timeZoneKind.GetTimeZoneInfo();
            var offset = timeZoneInfo.GetUtcOffset(_dateTimeOffset.Value.DateTime);
            // The result has Unspecified kind, since DateTimeOffset.DateTime carries none and
            // Subtract keeps it.
            var utc = _dateTimeOffset.Value.DateTime.Subtract(offset);
            return utc;
        }

        /// <summary>
        /// Chains ToUtcDateTime with the target zone's offset: 10:00 venue time at +02:00 gives
        /// 08:00 UTC, and a -05:00 zone of interest then gives 03:00. The zone of interest must be
        /// defined too, since UNDEFINED gives null zone info.
        /// </summary>
        public DateTime? UtcToTimeZoneOfInterest(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind venueLocationTimeZone, DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind timeZoneOfInterest)
        {
            var utcDto = ToUtcDateTime(venueLocationTimeZone);
            if (!utcDto.HasValue)
            {
                return null;
            }

            var timeZoneInfo = timeZoneOfInterest.GetTimeZoneInfo();
            var offset = timeZoneInfo.GetUtcOffset(utcDto.Value);
            var dto = utcDto.Value.Add(offset);
            return dto;
        }

        /// <summary>
        /// A null object or a null string yields null rather than an exception.
        /// </summary>
        public DateTimeOffset? FromBaseDateTimeTransport(DradeZa.Feed.ServiceContract.BaseDateTime bdt)
        {
            var dt = bdt?.DateTime;
            return ConvertToDateTimeOffset(dt);
        }

        public DateTimeOffset? FromBaseDateTimeTransport(DradeZa.Feed.ServiceContract.BaseMeasurementDateTime bdt)
        {
            var dt = bdt?.DateTime;
            return ConvertToDateTimeOffset(dt);
        }

        private DateTimeOffset? ConvertToDateTimeOffset(string dt)
        {
            if (string.IsNullOrEmpty(dt))
            {
                return null;
            }

            // en-GB reads ambiguous numeric dates day first, and AssumeUniversal treats a string
            // without an offset as UTC, so 10:00:00 and 12:00:00+02:00 both give 10:00 UTC.
            if (DateTimeOffset.TryParse(dt, CultureInfo.GetCultureInfo("en-GB"), DateTimeStyles.AssumeUniversal, out var dateTimeOffset))
            {
                // UtcDateTime has Utc kind, so its implicit conversion back to DateTimeOffset
                // gives offset zero.
                return dateTimeOffset.UtcDateTime;
            }

            return null;
        }
    }

    /// <summary>
    /// Holds one instant and turns it into transport objects, building each on first request and
    /// caching it; the DateTimeOffset constructor builds the BaseDateTime at once.
    /// </summary>
    public class DateTimeConverter
    {
        private readonly DateTimeOffset _dateTime;

        private DradeZa.Feed.ServiceContract.BaseDateTime _transportModel;
        private DradeZa.Feed.ServiceContract.BaseMeasurementDateTime _measurementDateTime;


        public DateTimeConverter(DateTime dateTime)
        {
            Ensure.That(dateTime, nameof(dateTime)).IsNotDefault();

            // The DateTime converts implicitly: Utc kind gets offset zero, and Local or
            // Unspecified kind gets the machine's local offset.
            _dateTime = dateTime;
        }

        public DateTimeConverter(DateTimeOffset dateTimeOffset)
        {
            Ensure.That(dateTimeOffset, nameof(dateTimeOffset)).IsNotDefault();

            _dateTime = dateTimeOffset;
            _transportModel = ToBaseDateTime(dateTimeOffset);
        }

        public DradeZa.Feed.ServiceContract.BaseDateTime ToBaseDateTime()
        {
            // The first call stores the object and later calls return the same instance, so a
            // caller that mutates it changes what later calls see.
            return _transportModel ?? (_transportModel = ToBaseDateTime(_dateTime));
        }

        public DradeZa.Feed.ServiceContract.BaseMeasurementDateTime ToBaseMeasurementDateTime()
        {
            return _measurementDateTime ?? (_measurementDateTime = ToBaseMeasurementDateTime(_dateTime));
        }

        private string GetDateTime(DateTimeOffset dt)
        {
            // Writes the clock time with millisecond precision and no offset, so 10:00 +02:00
            // becomes T10:00:00.000, and reading that back through BaseDateTimeConverter gives
            // 10:00 UTC. The fixed culture keeps the separators independent of the machine's
            // culture.
            return dt.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.GetCultureInfo("en-GB"));
        }

        private DradeZa.Feed.ServiceContract.BaseDateTime ToBaseDateTime(DateTimeOffset dt)
        {
            var date = GetDateTime(dt);
            var bdt = new DradeZa.Feed.ServiceContract.BaseDateTime {DateTime = date};
            return bdt;
        }

        private DradeZa.Feed.ServiceContract.BaseMeasurementDateTime ToBaseMeasurementDateTime(DateTimeOffset dt)
        {
            var date = GetDateTime(dt);
            var bdt = new DradeZa.Feed.ServiceContract.BaseMeasurementDateTime {DateTime = date};
            return bdt;
        }
    }

    public static class DateTimeExtensions
    {
        public static DradeZa.Feed.ServiceContract.BaseDateTime ToBaseDateTime(this DateTime dt)
        {
            var converter = new DateTimeConverter(dt);
            var bdt = converter.ToBaseDateTime();
            return bdt;
        }

        public static DradeZa.Feed.ServiceContract.BaseMeasurementDateTime ToBaseMeasurementDateTime(this DateTime dt)
        {
            var converter = new DateTimeConverter(dt);
            var bdt = converter.ToBaseMeasurementDateTime();
            return bdt;
        }

        public static DradeZa.Feed.ServiceContract.BaseDateTime ToBaseDateTime(this DateTimeOffset dt)
        {
            var converter = new DateTimeConverter(dt);
            var bdt = converter.ToBaseDateTime();
            return bdt;
        }

        public static DateTime? FromBaseDateTime(this DradeZa.Feed.ServiceContract.BaseDateTime bdt, bool localTime)
        {
            var converter = new BaseDateTimeConverter(bdt);
            var dt = converter.ToDateTime(localTime);
            return dt;
        }

        /// <summary>
        /// Passing UNDEFINED returns the parsed value as it is, with offset zero.
        /// </summary>
        public static DateTimeOffset? FromBaseDateTime(this DradeZa.Feed.ServiceContract.BaseDateTime bdt)
        {
            var converter = new BaseDateTimeConverter(bdt);
            var dt = converter.ToDateTimeOffset(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind.UNDEFINED);
            return dt;
        }

        public static DateTimeOffset? FromBaseDateTime(this DradeZa.Feed.ServiceContract.BaseMeasurementDateTime bdt)
        {
            var converter = new BaseDateTimeConverter(bdt);
            var dt = converter.ToDateTimeOffset(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind.UNDEFINED);
            return dt;
        }

        /// <summary>
        /// Builds a zone id from the enum name by dropping underscores, so a name like
        /// EXAMPLE_STANDARD_TIME becomes EXAMPLESTANDARDTIME; UNDEFINED gives null.
        /// </summary>
        public static TimeZoneInfo GetTimeZoneInfo(this DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind timeZoneKind)
        {
            if (timeZoneKind == DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind.UNDEFINED)
            {
                return null;
            }

            var nameValues = Enum.GetName(typeof(DradeZa.Feed.ServiceContract.VenueLocationTimeZoneKind), timeZoneKind)
                    .Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            var timeZoneId = string.Join("", nameValues);

            // A two-part UTC name becomes UTC followed by the digits for M, or UTC+ followed by
            // the digits for P: UTC_M02 gives UTC02 and UTC_P12 gives UTC+12.
            if (nameValues[0].Equals("UTC", StringComparison.OrdinalIgnoreCase)
                && nameValues.Length == 2)
            {
                // handle UTC_M
                if (nameValues[1].StartsWith("M", StringComparison.OrdinalIgnoreCase))
                {
                    timeZoneId = nameValues[0] + nameValues[1].Substring(1);
                } 
                else if (nameValues[1].StartsWith("P", StringComparison.OrdinalIgnoreCase))
                {
                        // handle UTC_P
                        timeZoneId = nameValues[0] + "+" + nameValues[1].Substring(1);
                }
            }

            if(RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Zone ids are compared with spaces, parentheses, dots and hyphens removed and
                // case ignored, so an id like UTC-02 compares as UTC02 while UTC+12 keeps its plus
                // sign. Single throws when no zone or more than one zone matches.
                var zone = TimeZoneInfo.GetSystemTimeZones()
                    .Single(p => string.Join("", p.Id.Split(new[] { ' ', '(', ')', '.', '-' }, StringSplitOptions.RemoveEmptyEntries))
                        .Equals(timeZoneId, StringComparison.OrdinalIgnoreCase));
                return zone;
            }
            else
            {
                // On other platforms the same match runs over the Windows ids known to
                // TimeZoneConverter, and TZConvert.GetTimeZoneInfo then returns the matching
                // platform zone.
                var timeZone = TimeZoneConverter.TZConvert.KnownWindowsTimeZoneIds
                .Single(p => string.Join("", p.Split(new[] { ' ', '(', ')', '.', '-' }, StringSplitOptions.RemoveEmptyEntries))
                    .Equals(timeZoneId, StringComparison.OrdinalIgnoreCase));
                return TimeZoneConverter.TZConvert.GetTimeZoneInfo(timeZone);
            }
        }
    }

    /// <summary>
    /// Entry points that pick a converter by argument type; the nullable overloads throw on null
    /// before the converter checks for a default value.
    /// </summary>
    public static class DateTimeHandler
    {
        public static DateTimeConverter With(DateTime? dateTime)
        {
            Ensure.That(dateTime, nameof(dateTime)).IsNotNull();

            return new DateTimeConverter(dateTime.Value);
        }

        public static DateTimeConverter With(DateTimeOffset? dateTimeOffset)
        {
            Ensure.That(dateTimeOffset, nameof(dateTimeOffset)).IsNotNull();

            return new DateTimeConverter(dateTimeOffset.Value);
        }

        /// <summary>
        /// There is no null check here; the BaseDateTimeConverter constructor throws on null.
        /// </summary>
        public static BaseDateTimeConverter With(DradeZa.Feed.ServiceContract.BaseDateTime baseDateTime)
        {
            return new BaseDateTimeConverter(baseDateTime);
        }

        public static BaseDateTimeConverter With(DradeZa.Feed.ServiceContract.BaseMeasurementDateTime baseMeasurementDateTime)
        {
            return new BaseDateTimeConverter(baseMeasurementDateTime);
        }
    }
}
