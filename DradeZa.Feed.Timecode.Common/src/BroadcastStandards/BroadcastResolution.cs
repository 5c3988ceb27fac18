/*
 * Lists the broadcast resolutions and tells whether each is interlaced, which the timecode code
 * uses to double the segments per second.
 */
using System;

namespace DradeZa.Feed.Timecode.Common.BroadcastStandards
{
    /// <summary>
    /// Represents Resolution enum like in Quamemex Indigo.
    /// </summary>
    public enum BroadcastResolution
    {
        Invalid = 0,
        NTSC,
        PAL,
        HD720p,
        HD1080i,
        HD1080p,
        UHD1_2160p,
        UHD1_2160p_4K
    }

    public static class ResolutionUtils
    {
        public static bool IsInterlaced(this BroadcastResolution resolution)
        {
            switch (resolution)
            {
                // Interlaced formats carry two fields per frame, so each frame counts as two
                // segments.
                case BroadcastResolution.NTSC:
                case BroadcastResolution.PAL:
                case BroadcastResolution.HD1080i:
                    {
                        return true;
                    }

                // Invalid is treated as progressive, so it raises no error here.
                case BroadcastResolution.Invalid:
                case BroadcastResolution.HD720p:
                case BroadcastResolution.HD1080p:
                case BroadcastResolution.UHD1_2160p:
                case BroadcastResolution.UHD1_2160p_4K:
                    {
                        return false;
                    }

                // Values outside the enum, such as a cast integer, throw instead of falling back
                // to progressive.
                default:
                    throw new ArgumentOutOfRangeException(nameof(resolution), resolution, null);
            }
        }
    }
}
