/*
 * Maps each broadcast frame-rate enum value to its rate in frames per second, and gives each value
 * a readable label through a Description attribute. Timecode validation and segment counting both
 * read the rate returned here.
 */
using System;
using System.ComponentModel;

namespace DradeZa.Feed.Timecode.Common.BroadcastStandards
{
    public static class FramerateUtils
    {
        public static double ConvertToFramerateValue(this BroadcastFramerate frameRate)
        {
            switch (frameRate)
            {
                case BroadcastFramerate.FrameRate25:
                    return 25;

                case BroadcastFramerate.FrameRate30:
                    return 30;

                case BroadcastFramerate.FrameRate30M:
                    // Drop-frame rates return the fractional value here; code that counts segments
                    // rounds it up with Math.Ceiling.
                    return 29.97;

                case BroadcastFramerate.FrameRate50:
                    return 50;

                case BroadcastFramerate.FrameRate60M:
                    return 59.94;

                case BroadcastFramerate.FrameRate60:
                    return 60;
                case BroadcastFramerate.FrameRateInvalid:
                    // Invalid maps to a large rate instead of throwing, so the segment upper-bound
                    // check passes any value below it.
                    return 1e7;
                default:
                    // Values outside the declared members, such as a cast integer like 7, throw.
                    throw new ArgumentOutOfRangeException(nameof(frameRate), frameRate, null);
            }
        }
    }

    public enum BroadcastFramerate
    {
        [Description("Invalid Framerate")]
        FrameRateInvalid = 0,

        [Description("25 Hz")]
        FrameRate25 = 1,

        [Description("30 Hz")]
        FrameRate30 = 2,

        [Description("29.97 Hz")]
        FrameRate30M = 3,

        [Description("50 Hz")]
        FrameRate50 = 4,

        [Description("59.94 Hz")]
        FrameRate60M = 5,

        [Description("60 Hz")]
        FrameRate60 = 6
    }
}
