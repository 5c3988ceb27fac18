/*
 * Creates timecodes in one resolution and frame rate, and does arithmetic on them by turning a
 * timecode into a flat segment count, changing the count and turning it back through
 * FromSegmentsCount. Parsing, DateTime conversion and direct values all go through the
 * QuamemexTimecode constructor, so its range checks apply to them. The factory holds no state
 * besides its standard.
 */
using System;
using System.Text.RegularExpressions;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;
using DradeZa.Feed.Timecode.Common.Exceptions;

namespace DradeZa.Feed.Timecode.Common
{
    public class TimecodeFactory : ITimecodeFactory
    {
        public TimecodeFactory(BroadcastResolution broadcastResolution, BroadcastFramerate broadcastFramerate)
        {
            Framerate = broadcastFramerate;
            Resolution = broadcastResolution;
        }

        public BroadcastResolution Resolution { get; }

        public BroadcastFramerate Framerate { get; }

        /// <summary>
        /// Matches each run of digits, so any non-digit separator works: 10:05:03:007 and
        /// 10.05.03;007 both yield four numbers.
        /// </summary>
        private static readonly Regex TimecodePatternRegex = new Regex(@"\d+");

        public QuamemexTimecode FromString(string timecode)
        {
            MatchCollection matches = TimecodePatternRegex.Matches(timecode);
            // Exactly four digit groups are required, so a string with extra fields fails. A null
            // string makes Regex.Matches throw ArgumentNullException.
            if (matches.Count == 4)
            {
                return new QuamemexTimecode(Resolution, Framerate,
                    Convert.ToInt32(matches[0].Value),
                    Convert.ToInt32(matches[1].Value),
                    Convert.ToInt32(matches[2].Value),
                    Convert.ToInt32(matches[3].Value));
            }
            throw new InvalidTimecodeFormatException("No valid timecode format (Numbers separated by a non-numerical separator) found.");
        }

        public QuamemexTimecode FromDateTime(DateTime dateTime)
        {
            // Sub-second time is dropped and segments always start at 0.
            return new QuamemexTimecode(Resolution, Framerate, Convert.ToInt32(dateTime.Hour), Convert.ToInt32(dateTime.Minute), Convert.ToInt32(dateTime.Second), 0);
        }

        public QuamemexTimecode FromSegmentsCount(int segmentsCount)
        {
            // Counting uses the ceiled rate, so 29.97 counts as 30 and 59.94 as 60 segments per
            // second; SegmentsCount uses the same rule, which keeps the two inverse.
            double ceiledFramesPerSecond = Math.Ceiling(Framerate.ConvertToFramerateValue());
            int hours = 0;
            double framerateMultiplier = Resolution.IsInterlaced() ? ceiledFramesPerSecond * 2 : ceiledFramesPerSecond;
            // Example for 720p at 50 Hz with 180010 segments: hours floor to 1, which accounts for
            // 180000; the remaining 10 segments give 0 minutes, 0 seconds and 10 segments.
            int hoursInSegmentsCount = Convert.ToInt32(Math.Floor(segmentsCount / (3600 * framerateMultiplier)));
            // Hours wrap modulo 24, so a count past one day starts again from 00:00:00. A negative
            // count gives negative hours and the constructor throws.
            hours = hoursInSegmentsCount % 24;
            // This accumulates the segments already accounted for, using the unwrapped hours, so
            // each smaller unit is taken from the right remainder.
            int secondsInSegmentsCount = Convert.ToInt32((hoursInSegmentsCount * 3600) * framerateMultiplier);
            int minutesInSegmentsCount = Convert.ToInt32(Math.Floor((segmentsCount - secondsInSegmentsCount) / (60 * framerateMultiplier)));
            secondsInSegmentsCount +=Convert.ToInt32((minutesInSegmentsCount*60) * framerateMultiplier);
            int seconds = Convert.ToInt32(Math.Floor((segmentsCount - secondsInSegmentsCount) / framerateMultiplier));
            secondsInSegmentsCount +=Convert.ToInt32(seconds*framerateMultiplier);
            int segments = Convert.ToInt32(segmentsCount - secondsInSegmentsCount);
            return new QuamemexTimecode(Resolution, Framerate, hours, minutesInSegmentsCount, seconds, segments);
        }

        public QuamemexTimecode AddFrame(QuamemexTimecode timeCode)
        {
            return AddFrames(timeCode, 1);
        }

        /// <summary>
        /// An interlaced frame is two segments, so one frame on 1080i moves the count by 2.
        /// </summary>
        public QuamemexTimecode AddFrames(QuamemexTimecode timeCode, int framesToAdd)
        {
            return timeCode.Resolution.IsInterlaced()
                ? AddSegments(timeCode, framesToAdd * 2)
                : AddSegments(timeCode, framesToAdd);
        }

        public QuamemexTimecode AddSegments(QuamemexTimecode timeCode, int segmentsToAdd)
        {
            // The result takes this factory's resolution and rate, even though the count comes
            // from the given timecode.
            return FromSegmentsCount(timeCode.SegmentsCount + segmentsToAdd);
        }

        public QuamemexTimecode ApplyDroppedFramesCorrection(QuamemexTimecode timeCode)
        {
            // At the start of each minute not divisible by ten, the count moves forward two
            // segments: at 30 Hz progressive, 00:01:00:000 becomes 00:01:00:002, while
            // 00:10:00:000 comes back unchanged.
            if (timeCode.Seconds == 0 && timeCode.Segments == 0 && timeCode.Minutes % 10 != 0)
            {
                return FromSegmentsCount(timeCode.SegmentsCount + 2);
            }
            return timeCode;
        }

        public QuamemexTimecode AddTimecode(QuamemexTimecode timeCode, QuamemexTimecode timeCodeToAdd)
        {
            // Both timecodes must share resolution and frame rate, otherwise a
            // DifferingBroadcastStandardException is thrown.
            if (timeCode.HasMatchingBroadcastStandard(timeCodeToAdd))
            {
                return FromSegmentsCount(timeCode.SegmentsCount + timeCodeToAdd.SegmentsCount);
            }
            throw new DifferingBroadcastStandardException($"Timecode Broadcast Standards do not match: {timeCode.Resolution}@{timeCode.Framerate} and {timeCodeToAdd.Resolution}@{timeCodeToAdd.Framerate}  ");
        }

        public QuamemexTimecode FromValues(int hours, int minutes = 0, int seconds = 0, int segments = 0)
        {
            return new QuamemexTimecode(Resolution, Framerate, hours, minutes, seconds, segments);
        }

        public QuamemexTimecode RecreateQuamemexTimecode(int segmentsCount, DateTimeOffset originalCreationDateTime)
        {
            QuamemexTimecode newTimecode = FromSegmentsCount(segmentsCount);
            // Replaces the UTC-now stamp set by the constructor, which the internal setter allows.
            newTimecode.CreationTimeStamp = originalCreationDateTime;
            return newTimecode;
        }
    }
}
