/*
 * Sets out how to build timecodes for one fixed resolution and framerate: from text, a DateTime, a
 * flat segment count or separate values. It also covers adding frames, segments or whole
 * timecodes, and applying a dropped-frame step.
 */
using System;
using DradeZa.Quamemex.Tools.Timecode.BroadcastStandards;

namespace DradeZa.Quamemex.Tools.Timecode
{
    public interface ITimecodeFactory
    {
        BroadcastFramerate Framerate { get; }
        BroadcastResolution Resolution { get; }
        QuamemexTimecode AddFrame(QuamemexTimecode timeCode);
        /// <summary>
        /// In TimecodeFactory one frame is two segments on interlaced resolutions and one segment
        /// otherwise.
        /// </summary>
        QuamemexTimecode AddFrames(QuamemexTimecode timeCode, int framesToAdd);
        QuamemexTimecode AddSegments(QuamemexTimecode timeCode, int segmentsToAdd);
        QuamemexTimecode AddTimecode(QuamemexTimecode timeCode, QuamemexTimecode timeCodeToAdd);
        QuamemexTimecode ApplyDroppedFramesCorrection(QuamemexTimecode timeCode);
        QuamemexTimecode FromDateTime(DateTime dateTime);
        QuamemexTimecode FromSegmentsCount(int segmentsCount);
        QuamemexTimecode FromString(string timecode);

        QuamemexTimecode FromValues(int hours, int minutes = 0, int seconds = 0,
            int segments = 0);

        /// <summary>
        /// Rebuilds a timecode from a segment count and keeps its earlier creation time instead of
        /// the current one.
        /// </summary>
        QuamemexTimecode RecreateQuamemexTimecode(int segmentsCount, DateTimeOffset originalCreationDateTime);
    }
}
