/*
 * Builds QuamemexTimecode values for the resolution and framerate given to its constructor, and
 * does timecode arithmetic. Every sum goes through the flat segment total: the input's
 * SegmentsCount is adjusted, then FromSegmentsCount splits it back into parts. The result always
 * takes the factory's standard and a fresh creation stamp. Totals past 24 hours wrap around, and
 * negative totals make the constructor throw.
 */
using System;
using System.Text.RegularExpressions;
using DradeZa.Quamemex.Tools.Timecode.BroadcastStandards;
using DradeZa.Quamemex.Tools.Timecode.Exceptions;

namespace DradeZa.Quamemex.Tools.Timecode
{
    public class TimecodeFactory : ITimecodeFactory
    {
        /// <summary>
        /// Matches each run of digits, so any non-digit characters act as separators.
        /// </summary>
        private static readonly Regex TimecodePatternRegex = new Regex(@"\d+");

        public TimecodeFactory(BroadcastResolution broadcastResolution, BroadcastFramerate broadcastFramerate)
        {
            Framerate = broadcastFramerate;
            Resolution = broadcastResolution;
        }

        public BroadcastResolution Resolution { get; private set; }
        public BroadcastFramerate Framerate { get; private set; }

        public QuamemexTimecode FromString(string timecode)
        {
            MatchCollection timeValues = TimecodePatternRegex.Matches(timecode);
            // Input such as "01:02:03:04" or "01;02;03;04" passes this check, while "1:2:3" does
            // not. A digit run too large for an int makes Convert.ToInt32 throw.
            if (timeValues.Count == 4)
                return new QuamemexTimecode(Resolution, Framerate,
                    Convert.ToInt32(timeValues[0].Value),
                    Convert.ToInt32(timeValues[1].Value),
                    Convert.ToInt32(timeValues[2].Value),
                    Convert.ToInt32(timeValues[3].Value));

            throw new InvalidTimecodeFormatException("No valid timecode format (Numbers separated by a " +
                                                     "non-numerical separator) found.");
        }

        public QuamemexTimecode FromDateTime(DateTime dateTime)
        {
            // The date and any sub-second part are dropped, and segments start at 0.
            return new QuamemexTimecode(Resolution, Framerate,
                Convert.ToInt32(dateTime.Hour),
                Convert.ToInt32(dateTime.Minute),
                Convert.ToInt32(dateTime.Second),
                0);
        }

        public QuamemexTimecode FromSegmentsCount(int segmentsCount)
        {
            // Fractional rates are rounded up before use, so 29.97 counts as 30 frames per second;
            // with interlacing that is 60 segments per second.
            double framerate = Math.Ceiling(Framerate.ConvertToFramerateValue());
            int segmentsOffset = 0;
            double framerateSegments = Resolution.IsInterlaced()
                ? framerate * 2d
                : framerate;

            // For 25 Hz interlaced (50 segments per second), a count of 180010 gives 1 hour, 0
            // minutes, 0 seconds and a segment field of 10.
            int colHours =
                Convert.ToInt32(Math.Floor(segmentsCount / (3600d * framerateSegments)));
            // The value passed on as hours is colHours wrapped to 0–23, so 25 hours becomes 01.
            // The offsets below still use the unwrapped colHours.
            int colSegments = colHours % 24;

            segmentsOffset = Convert.ToInt32(colHours * 3600 * framerateSegments);
            int colMinutes =
                Convert.ToInt32(Math.Floor((segmentsCount - segmentsOffset) /
                                           (60d * framerateSegments)));

            segmentsOffset += Convert.ToInt32(colMinutes * 60 * framerateSegments);
            int colSeconds =
                Convert.ToInt32(Math.Floor((segmentsCount - segmentsOffset) / framerateSegments));

            segmentsOffset += Convert.ToInt32(colSeconds * framerateSegments);
            // The segment field is what is left after the whole seconds have been removed.
            int colField = Convert.ToInt32(segmentsCount - segmentsOffset);

            return new QuamemexTimecode(Resolution, Framerate, colSegments, colMinutes, colSeconds, colField);
        }

        public QuamemexTimecode AddFrame(QuamemexTimecode timeCode)
        {
            return AddFrames(timeCode, 1);
        }

        public QuamemexTimecode AddFrames(QuamemexTimecode timeCode, int framesToAdd)
        {
            // On interlaced resolutions one frame is two segments. A negative count subtracts
            // frames.
            return timeCode.Resolution.IsInterlaced()
                ? AddSegments(timeCode, framesToAdd * 2)
                : AddSegments(timeCode, framesToAdd);
        }

        public QuamemexTimecode AddSegments(QuamemexTimecode timeCode, int segmentsToAdd)
        {
            // The input's total uses its own standard, but the result uses this factory's
            // standard.
            return FromSegmentsCount(timeCode.SegmentsCount + segmentsToAdd);
        }

        public QuamemexTimecode ApplyDroppedFramesCorrection(QuamemexTimecode timeCode)
        {
            // At a minute boundary that is not a multiple of ten, the total is moved forward by
            // two segments. For example, 00:01:00:000 becomes 00:01:00:002, while 00:10:00:000 is
            // returned unchanged as the same instance.
            if (timeCode.Seconds == 0 && timeCode.Segments == 0 && (timeCode.Minutes % 10 != 0))
                return FromSegmentsCount(timeCode.SegmentsCount + 2);

            return timeCode;
        }

        public QuamemexTimecode AddTimecode(QuamemexTimecode timeCode, QuamemexTimecode timeCodeToAdd)
        {
            // Adding totals only makes sense when both sides count segments at the same rate.
            if (!timeCode.HasMatchingBroadcastStandard(timeCodeToAdd))
                throw new DifferingBroadcastStandardException(
                    $"Timecode Broadcast Standards do not match: {timeCode.Resolution}@{timeCode.Framerate} and {timeCodeToAdd.Resolution}@{timeCodeToAdd.Framerate}  ");

            // 23:00:00:000 plus 02:00:00:000 wraps around to 01:00:00:000.
            return FromSegmentsCount(timeCode.SegmentsCount + timeCodeToAdd.SegmentsCount);
        }

        public QuamemexTimecode FromValues(int hours, int minutes = 0, int seconds = 0, int segments = 0)
        {
            return new QuamemexTimecode(Resolution, Framerate, hours, minutes, seconds, segments);
        }

        public QuamemexTimecode RecreateQuamemexTimecode(int segmentsCount, DateTimeOffset originalCreationDateTime)
        {
            var retVal = FromSegmentsCount(segmentsCount);
            // FromSegmentsCount stamps the current time, so the stamp is overwritten afterwards.
            retVal.CreationTimeStamp = originalCreationDateTime;
            return retVal;
        }
    }
}
