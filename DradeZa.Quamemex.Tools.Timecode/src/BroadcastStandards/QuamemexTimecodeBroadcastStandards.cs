/*
 * Defines the resolutions and framerates that make up a broadcast standard, with extension methods
 * that turn each value into the facts timecode maths needs. IsInterlaced says whether a resolution
 * carries two segments per frame. ConvertToFramerateValue gives the frames per second. Both throw
 * for the Invalid members, so a timecode built on an Invalid standard fails as soon as its segment
 * range is checked.
 */
using System;
using System.ComponentModel;

namespace DradeZa.Quamemex.Tools.Timecode.BroadcastStandards
{
    public enum BroadcastResolution
    {
        /// <summary>
        /// Invalid is the first member, so it is also the enum's default value.
        /// </summary>
        Invalid,
        NTSC,
        PAL,
        HD720p,
        HD1080i,
        HD1080p,
        UHD1_2160p,
        UHD1_2160p_4K,
    }

    public static class ResolutionUtils
    {
        public static bool IsInterlaced(this BroadcastResolution resolution)
        {
            switch (resolution)
            {
                case BroadcastResolution.NTSC:
                case BroadcastResolution.PAL:
                case BroadcastResolution.HD1080i:
                    return true;
                case BroadcastResolution.HD720p:
                case BroadcastResolution.HD1080p:
                case BroadcastResolution.UHD1_2160p:
                case BroadcastResolution.UHD1_2160p_4K:
                    return false;
                // Invalid and any cast value outside the enum land here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(resolution), resolution, null);
            }
        }
    }

    public enum BroadcastFramerate
    {
        /// <summary>
        /// The Description texts are labels only; ConvertToFramerateValue maps the members through
        /// its own switch.
        /// </summary>
        [Description("Invalid Framerate")] FrameRateInvalid,
        [Description("25 Hz")] FrameRate25,
        [Description("30 Hz")] FrameRate30,
        [Description("29.97 Hz")] FrameRate30M,
        [Description("50 Hz")] FrameRate50,
        [Description("59.94 Hz")] FrameRate60M,
        [Description("60 Hz")] FrameRate60,
    }

    public static class FramerateUtils
    {
        public static double ConvertToFramerateValue(this BroadcastFramerate frameRate)
        {
            switch (frameRate)
            {
                case BroadcastFramerate.FrameRate25: return 25d;
                case BroadcastFramerate.FrameRate30: return 30d;
                // The M rates are returned as 29.97 and 59.94; code that counts segments rounds
                // them up with Math.Ceiling to 30 and 60.
                case BroadcastFramerate.FrameRate30M: return 29.97d;
                case BroadcastFramerate.FrameRate50: return 50d;
                case BroadcastFramerate.FrameRate60M: return 59.94d;
                case BroadcastFramerate.FrameRate60: return 60d;
                // FrameRateInvalid and any undefined cast value throw.
                default:
                    throw new ArgumentOutOfRangeException(nameof(frameRate), frameRate, null);
            }
        }
    }
}
