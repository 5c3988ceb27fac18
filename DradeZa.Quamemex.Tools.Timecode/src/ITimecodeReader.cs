/*
 * Describes a disposable source that exposes the current broadcast standard and timecode and
 * raises events when the resolution, framerate or timecode changes.
 */
using System;
using DradeZa.Quamemex.Tools.Timecode.BroadcastStandards;

namespace DradeZa.Quamemex.Tools.Timecode
{
    public interface ITimecodeReader : IDisposable
    {
        BroadcastResolution BroadcastResolution { get; }
        BroadcastFramerate BroadcastFramerate { get; }

        QuamemexTimecode CurrentTimecode { get; }

        event EventHandler<BroadcastResolution> BroadcastResolutionChanged;
        event EventHandler<BroadcastFramerate> BroadcastFramerateChanged;
        event EventHandler<QuamemexTimecode> TimecodeUpdate;
    }
}
