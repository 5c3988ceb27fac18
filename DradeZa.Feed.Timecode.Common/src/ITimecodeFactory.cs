/*
 * Declares the operations for building timecodes and doing arithmetic on them in one resolution
 * and frame rate, which the Framerate and Resolution properties expose.
 */
using System;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;

namespace DradeZa.Feed.Timecode.Common
{
    public interface ITimecodeFactory
    {
        BroadcastFramerate Framerate { get; }

        BroadcastResolution Resolution { get; }

        QuamemexTimecode AddFrame(QuamemexTimecode timeCode);

        QuamemexTimecode AddFrames(QuamemexTimecode timeCode, int framesToAdd);

        QuamemexTimecode AddSegments(QuamemexTimecode timeCode, int segmentsToAdd);

        QuamemexTimecode AddTimecode(QuamemexTimecode timeCode, QuamemexTimecode timeCodeToAdd);

        /// <summary>
        /// Takes one timecode and returns either a corrected timecode or the same one.
        /// </summary>
        QuamemexTimecode ApplyDroppedFramesCorrection(QuamemexTimecode timeCode);

        QuamemexTimecode FromDateTime(DateTime dateTime);

        QuamemexTimecode FromSegmentsCount(int segmentsCount);

        QuamemexTimecode FromString(string timecode);

        QuamemexTimecode FromValues(int hours, int minutes = 0, int seconds = 0, int segments = 0);

        /// <summary>
        /// Rebuilds a timecode from a segment count but keeps a given creation time instead of the
        /// current one.
        /// </summary>
        QuamemexTimecode RecreateQuamemexTimecode(int segmentsCount, DateTimeOffset originalCreationDateTime);
    }
}
