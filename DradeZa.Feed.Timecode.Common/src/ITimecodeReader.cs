using System;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;

namespace DradeZa.Feed.Timecode.Common
{
    /// <summary>
    /// A source of timecodes that raises events on each read and when the signal's resolution or
    /// framerate changes; disposing releases the source.
    /// </summary>
    public interface ITimecodeReader : IDisposable
    {
        /// <summary>
        /// The most recently read timecode.
        /// </summary>
        QuamemexTimecode CurrentTimecode { get; }

        /// <summary>
        /// Broadcast Resolution of signal to be read. FHD=1080, UHD=2160, 4K 
        /// </summary>
        BroadcastResolution BroadcastResolution { get; }

        /// <summary>
        /// Broadcast Framerate relative to the Resolution
        /// </summary>
        BroadcastFramerate BroadcastFramerate { get;}

        /// <summary>
        /// Event triggered whenever the QuamemexTimeCode is read from the source.
        /// </summary>
        event EventHandler<QuamemexTimecode> TimecodeUpdate;

        /// <summary>
        /// Event triggered whenever the BroadcastResolution is changed
        /// </summary>
        event EventHandler<BroadcastResolution> BroadcastResolutionChanged;

        /// <summary>
        /// Event triggered whenever the BroadcastFramerate is changed
        /// </summary>
        event EventHandler<BroadcastFramerate> BroadcastFramerateChanged;
    }
}
