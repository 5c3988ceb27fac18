/*
 * Holds one hours:minutes:seconds:segments timecode tied to a resolution and frame rate, and
 * rejects each out-of-range part as it is set. Resolution and Framerate must be assigned before
 * Segments, because its bound depends on both; both constructors keep that order. SegmentsCount
 * flattens the parts into one number that the factory turns back into a timecode, and equality and
 * hashing use that number. A vendor id and vendor data can be given at construction or attached
 * once later.
 */
using System;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;
using DradeZa.Feed.Timecode.Common.Exceptions;

namespace DradeZa.Feed.Timecode.Common
{
    public class QuamemexTimecode
    {
        private int _hours;

        public int Hours
        {
            get => _hours;
            // Hours run 0..23, so a timecode never spans past a day; the factory takes hours
            // modulo 24 before constructing. Every setter throws InvalidTimecodeException rather
            // than clamping.
            private set
            {
                if (value < 0)
                {
                    throw new InvalidTimecodeException("Hours value can't be negative");
                }
                if (value > 23)
                {
                    throw new InvalidTimecodeException("Invalid hours value");
                }
                _hours = value;
            }
        }

        private int _minutes;

        public int Minutes
        {
            get => _minutes;
            private set
            {
                if (value < 0)
                {
                    throw new InvalidTimecodeException("Minutes value can't be negative");
                }
                if (value > 59)
                {
                    throw new InvalidTimecodeException("Invalid minutes value");
                }
                _minutes = value;
            }
        }

        private int _seconds;

        public int Seconds
        {
            get => _seconds;
            private set
            {
                if (value < 0)
                {
                    throw new InvalidTimecodeException("Seconds value can't be negative");
                }
                if (value > 59)
                {
                    throw new InvalidTimecodeException("Invalid seconds value");
                }
                _seconds = value;
            }
        }

        private int _segments;

        public int Segments
        {
            get => _segments;
            private set
            {
                if (value < 0)
                {
                    throw new InvalidTimecodeException("Segments value can't be negative");
                }
                // Upper bound uses the exact rate, so 29.97 Hz allows segments 0..29 and
                // interlaced 59.94 allows 0..59, matching the ceiled count.
                if (this.Resolution.IsInterlaced())
                {
                    // For PAL at 25 Hz the bound is 50, so segments 0..49 pass and 50 throws.
                    if (value < this.Framerate.ConvertToFramerateValue() * 2)
                    {
                        _segments = value;
                        return;
                    }
                    throw new InvalidTimecodeException("Invalid frame segments value");
                }
                // Progressive example: 1080p at 50 Hz accepts segments 0..49.
                if (value < this.Framerate.ConvertToFramerateValue())
                {
                    _segments = value;
                    return;
                }
                throw new InvalidTimecodeException("Invalid frame segments value");

            }
        }

        /// <summary>
        /// Set to the UTC time of construction; the internal setter lets the factory carry over an
        /// earlier time when it recreates a timecode.
        /// </summary>
        public DateTimeOffset CreationTimeStamp { get; internal set; }

        public int SegmentsCount
        {
            get
            {
                // Ceiling counts 29.97 as 30 segments per second, which is the same rule
                // FromSegmentsCount uses.
                double ceilFramesPerSeconds = Math.Ceiling(this.Framerate.ConvertToFramerateValue());
                double timesdiv = this.Resolution.IsInterlaced() ? ceilFramesPerSeconds * 2 : ceilFramesPerSeconds;

                // Example: 1080i at 25 Hz gives 50 segments per second, so 01:00:00:010 is 3600*50
                // + 10 = 180010.
                int segmentsCount = (int)((Hours * 3600 * timesdiv) +
                                          (Minutes * 60 * timesdiv) +
                                          (Seconds * timesdiv) +
                                          Segments);

                return segmentsCount;
            }
        }

        public BroadcastResolution Resolution { get; }

        public BroadcastFramerate Framerate { get; }

        /// <summary>
        /// Null unless set by the second constructor or by AssociateVendor.
        /// </summary>
        public string VendorId { get; private set; }

        public string VendorData { get; private set; }

        public QuamemexTimecode(BroadcastResolution broadcastResolution,
            BroadcastFramerate broadcastFramerate,
            int hours = 0,
            int minutes = 0,
            int seconds = 0,
            int segments = 0)
        {
            Resolution = broadcastResolution;
            Framerate = broadcastFramerate;
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
            Segments = segments;
            CreationTimeStamp = DateTimeOffset.UtcNow;
        }

        public QuamemexTimecode(BroadcastResolution broadcastResolution, BroadcastFramerate broadcastFramerate, int hours, int minutes, int seconds, int segments, string vendorId, string vendorData)
        {
            Resolution = broadcastResolution;
            Framerate = broadcastFramerate;
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
            Segments = segments;
            CreationTimeStamp = DateTimeOffset.UtcNow;
            VendorId = vendorId;
            VendorData = vendorData;
        }

        public bool AssociateVendor(string vendorId, string vendorData)
        {
            // Only the first non-blank id is kept: once VendorId holds a value, later calls return
            // false and change nothing. VendorData is stored as given, even when it is null.
            if (!String.IsNullOrWhiteSpace(vendorId) && String.IsNullOrEmpty(VendorId))
            {
                VendorId = vendorId;
                VendorData = vendorData;
                return true;
            }
            return false;
        }

        public bool HasMatchingBroadcastStandard(QuamemexTimecode rhs)
        {
            // A null rhs makes the first comparison false, so the short-circuit never reads
            // rhs.Framerate.
            return this.Resolution == rhs?.Resolution && this.Framerate == rhs.Framerate;
        }

        public override string ToString()
        {
            // Segments are padded to three digits, for example 10:05:03:007.
            return $"{Hours:D2}:{Minutes:D2}:{Seconds:D2}:{Segments:D3}";
        }

        public override bool Equals(object other)
        {
            // Requires an exact type match, so a subclass instance never equals a base instance.
            if (other == null || GetType() != other.GetType())
            {
                return false;
            }

            QuamemexTimecode otherTc = (QuamemexTimecode)other;
            // Compares the flattened count, so creation time and vendor data play no part in
            // equality.
            return (Framerate == otherTc.Framerate && Resolution == otherTc.Resolution && SegmentsCount == otherTc.SegmentsCount);
        }

        public override int GetHashCode()
        {
            // Hashing on the count alone stays consistent with Equals, because equal timecodes
            // share that count.
            return SegmentsCount.GetHashCode();
        }
    }
}
