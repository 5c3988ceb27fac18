/*
 * Holds one timecode as hours, minutes, seconds and a segment field, tied to a resolution and
 * framerate. The private setters check every part, and the upper limit for segments depends on the
 * framerate and on whether the resolution is interlaced. SegmentsCount flattens the value into one
 * total of segments, and equality, hashing and all of TimecodeFactory's arithmetic use that total.
 * Each instance also carries a UTC creation stamp and an optional vendor id and data pair, and
 * equality ignores all three.
 */
using System;
using DradeZa.Quamemex.Tools.Timecode.BroadcastStandards;
using DradeZa.Quamemex.Tools.Timecode.Exceptions;

namespace DradeZa.Quamemex.Tools.Timecode
{
    public class QuamemexTimecode
    {
        private int _hours;
        private int _minutes;
        private int _seconds;
        private int _segments;

        public QuamemexTimecode(BroadcastResolution broadcastResolution, BroadcastFramerate broadcastFramerate,
            int hours, int minutes = 0, int seconds = 0, int segments = 0)
        {
            // Resolution and Framerate must be assigned before Segments, because the Segments
            // setter reads both.
            Resolution = broadcastResolution;
            Framerate = broadcastFramerate;
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
            Segments = segments;
            CreationTimeStamp =  DateTimeOffset.UtcNow;
        }

        public QuamemexTimecode(BroadcastResolution broadcastResolution, BroadcastFramerate broadcastFramerate,
            int hours, int minutes, int seconds, int segments, string vendorId, string vendorData)
        {
            Resolution = broadcastResolution;
            Framerate = broadcastFramerate;
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
            Segments = segments;
            // The vendor fields are set directly here, so a later AssociateVendor call returns
            // false if vendorId was non-empty.
            CreationTimeStamp = DateTimeOffset.UtcNow;
            VendorId = vendorId;
            VendorData = vendorData;
        }

        public int Hours
        {
            get => _hours;
            private set
            {
                // The hour range is 0 to 23. A value outside it throws before the field is
                // written, so a failed construction leaves no partial timecode.
                if (value < 0) throw new InvalidTimecodeException("Hours value can't be negative");
                if (value > 23) throw new InvalidTimecodeException("Invalid hours value");
                _hours = value;
            }
        }

        public int Minutes
        {
            get => _minutes;
            private set
            {
                if (value < 0) throw new InvalidTimecodeException("Minutes value can't be negative");
                if (value > 59) throw new InvalidTimecodeException("Invalid minutes value");
                _minutes = value;
            }
        }

        public int Seconds
        {
            get => _seconds;
            private set
            {
                if (value < 0) throw new InvalidTimecodeException("Seconds value can't be negative");
                if (value > 59) throw new InvalidTimecodeException("Invalid seconds value");
                _seconds = value;
            }
        }

        public int Segments
        {
            get => _segments;
            private set
            {
                if (value < 0) throw new InvalidTimecodeException("Segments value can't be negative");
                // Interlaced resolutions carry two segments per frame. At 25 Hz PAL that gives a
                // range of 0 to 49.
                if (Resolution.IsInterlaced())
                {
                    // The upper limit uses the unrounded rate, so at 29.97 Hz interlaced the range
                    // is 0 to 59, matching the rounded 60 used in SegmentsCount.
                    if (value < Framerate.ConvertToFramerateValue() * 2d)
                    {
                        _segments = value;
                        return;
                    }

                    throw new InvalidTimecodeException("Invalid frame segments value");
                }

                // For progressive resolutions the range is 0 to 24 at 25 Hz and 0 to 29 at 29.97
                // Hz.
                if (value < Framerate.ConvertToFramerateValue())
                {
                    _segments = value;
                    return;
                }

                throw new InvalidTimecodeException("Invalid frame segments value");
            }
        }

        /// <summary>
        /// The internal setter lets TimecodeFactory.RecreateQuamemexTimecode put back an earlier
        /// stamp.
        /// </summary>
        public DateTimeOffset CreationTimeStamp { get; internal set; }

        public int SegmentsCount
        {
            get
            {
                // Fractional rates are rounded up, so 29.97 counts as 30.
                double framerate = Math.Ceiling(Framerate.ConvertToFramerateValue());
                double framerateSegments = Resolution.IsInterlaced()
                    ? framerate * 2d
                    : framerate;

                // For PAL at 25 Hz interlaced there are 50 segments per second, so 01:00:00:010
                // gives 3600*50 + 10 = 180010.
                int totalSegment = (int)System.Math.Floor((Hours * 3600 * framerateSegments) +
                                                          (Minutes * 60 * framerateSegments) +
                                                          (Seconds * framerateSegments) + Segments);

                return totalSegment;
            }
        }

        public BroadcastResolution Resolution { get; }

        public BroadcastFramerate Framerate { get; }

        public string VendorId { get; private set; }
        public string VendorData { get; private set; }

        public bool AssociateVendor(string vendorId, string vendorData)
        {
            // The call succeeds only when the new id is non-empty and no id is set yet, so the
            // first vendor association stays in place.
            if (vendorId.Length>0 && string.IsNullOrEmpty( VendorId))
            {
                this.VendorId = vendorId;
                this.VendorData = vendorData;
                return true;
            }
            return false;
        }

        public bool HasMatchingBroadcastStandard(QuamemexTimecode rhs)
        {
            return Resolution == rhs.Resolution && Framerate == rhs.Framerate;
        }

        /// <summary>
        /// The output has two digits for each time part and three for segments, for example
        /// 01:02:03:010.
        /// </summary>
        public override string ToString() => $"{Hours:D2}:{Minutes:D2}:{Seconds:D2}:{Segments:D3}";

        public override bool Equals(object rhs)
        {
            if (rhs == null || GetType() != rhs.GetType())
                return false;

            var other = (QuamemexTimecode)rhs;
            // Timecodes with the same standard and the same total compare equal even when their
            // creation stamps or vendor data differ.
            return Framerate == other.Framerate && Resolution == other.Resolution &&
                   SegmentsCount == other.SegmentsCount;
        }

        /// <summary>
        /// The hash uses only SegmentsCount, so timecodes that are equal always share a hash.
        /// </summary>
        public override int GetHashCode() => SegmentsCount.GetHashCode();
    }
}
