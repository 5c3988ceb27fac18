/*
 * Turns timecode samples received on the "STF-TimeCode" bus topic into QuamemexTimecode values and
 * raises TimecodeUpdate with each one. Initialize creates the subscriber and attaches the sample
 * handler. Each sample goes through a cached factory, which is rebuilt, with change events, when
 * the resolution or framerate differs. The sample then sets CurrentTimecode and arms a timer for
 * twice its time to live. If that timer fires while the same timecode is still current,
 * TimecodeUpdate is raised with null to report that updates stopped.
 */
using System;

using EnsureThat;

using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Timecode.Common;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    internal class QuamemexTimeCodeNetworkReader : IInternalTimeCodeReader
    {
        private readonly IInternalDataMessageBusHandler _internalBusHandler;
        private readonly ILifeTimeTimer _timer;
        /// <summary>
        /// A single delegate instance is created here and passed to every SetTimer call.
        /// </summary>
        private readonly TimeCallBack _callBack;
        private readonly ILoggingTraceHandler _loggingTraceHandler;
        private readonly ITimeCodeSignalHub _timeCodeSignalHub;
        /// <summary>
        /// Cache of the factory for the last seen format; replaced only when the resolution or
        /// framerate changes.
        /// </summary>
        private ITimecodeFactory _timecodeFactory;
        private IDataSubscriber<DradeZa.Feed.DataModel.QuamemexTimeCodes> _timeCodesSubscriber;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuamemexTimeCodeNetworkReader" /> class.
        /// </summary>
        public QuamemexTimeCodeNetworkReader(IInternalDataMessageBusHandler busHandler, ILoggingTraceHandler loggingTraceHandler, ILifeTimeTimer lifeTimeTimer, ITimeCodeSignalHub timeCodeSignalHub)
        {
            Ensure.That(busHandler, nameof(busHandler)).IsNotNull();
            Ensure.That(loggingTraceHandler, nameof(loggingTraceHandler)).IsNotNull();
            Ensure.That(lifeTimeTimer, nameof(lifeTimeTimer)).IsNotNull();
            Ensure.That(timeCodeSignalHub, nameof(timeCodeSignalHub)).IsNotNull();

            _internalBusHandler = busHandler;
            _loggingTraceHandler = loggingTraceHandler;
            _timer = lifeTimeTimer;
            _timeCodeSignalHub = timeCodeSignalHub;
            _callBack = OnLifeTimeReached;
        }

        private ITimecodeFactory GetTimeCodeFactory(BroadcastResolution resolution, BroadcastFramerate framerate)
        {
            if (_timecodeFactory == null || _timecodeFactory.Framerate != framerate || _timecodeFactory.Resolution != resolution)
            {
                // Change events are skipped on the very first sample. When both values change, the
                // framerate event fires first, and both fire while CurrentTimecode still holds the
                // old format.
                if (_timecodeFactory != null)
                {
                    if (_timecodeFactory.Framerate != framerate)
                    {
                        BroadcastFramerateChanged?.Invoke(this, framerate);

                    }

                    if (_timecodeFactory.Resolution != resolution)
                    {
                        BroadcastResolutionChanged?.Invoke(this, resolution);
                    }
                }

                _timecodeFactory = new TimecodeFactory(resolution, framerate);
            }

            return _timecodeFactory;
        }

        private void OnReceivedTvTimesCode(object sender, IDataInstanceUpdatedEventArgs<DradeZa.Feed.DataModel.QuamemexTimeCodes> e)
        {
            var timeCode = e.DataSample;

            // Create timecode factory for given format.
            var factory = GetTimeCodeFactory((BroadcastResolution)timeCode.Resolution, (BroadcastFramerate)timeCode.FrameRate);
            // CreationTimeUTC is read as a Windows file time (100 ns ticks since 1601), and
            // DateTimeOffset.FromFileTime returns it in local time.
            CurrentTimecode = factory.RecreateQuamemexTimecode(timeCode.TimeCodeSegmentCount, DateTimeOffset.FromFileTime(timeCode.CreationTimeUTC));
            CurrentTimecode.AssociateVendor(timeCode.VendorKey, timeCode.VendorTimeCode);

            // Start time-out-timer.
            var timerId = _timer.SetTimer(timeCode.TimeToLife * 2, _callBack, CurrentTimecode.GetHashCode());
            _loggingTraceHandler.Message($"Timer ID \"{timerId}\" created.");

            TimecodeUpdate?.Invoke(this, CurrentTimecode);
        }

        /// <summary>
        /// Called when [life time reached].
        /// </summary>
        /// <param name="timerId">The timer identifier.</param>
        /// <param name="msg">Reserved; not used.</param>
        /// <param name="dwUser">User-defined value passed to the callback function.</param>
        /// <param name="dw1">Reserved; do not use.</param>
        /// <param name="dw2">Reserved; do not use.</param>
        private void OnLifeTimeReached(uint timerId, uint msg, nint dwUser, nint dw1, nint dw2)
        {
            // The timer is released before the stale check, so every timer that fires is killed,
            // even one belonging to an older sample.
            _timer.KillTimer(timerId);
            _loggingTraceHandler.Message($"Timer ID \"{timerId}\" released.");

            // A newer sample has replaced the timecode this timer was armed for, so its timeout no
            // longer applies.
            if (CurrentTimecode == null || CurrentTimecode.GetHashCode() != dwUser)
                return;

            // CurrentTimecode is not cleared, so BroadcastResolution and BroadcastFramerate keep
            // reporting the last received format after this null update.
            TimecodeUpdate?.Invoke(this, null);
        }

        /// <summary>
        /// The multicast group goes into the channel config, together with the fixed topic name and
        /// the ControlState QoS profile.
        /// </summary>
        public void Initialize(int multiCastGroup)
        {
            // Init signal subscription.
            _timeCodesSubscriber = (IDataSubscriber<DradeZa.Feed.DataModel.QuamemexTimeCodes>)_internalBusHandler.CreateSubscriber<DradeZa.Feed.DataModel.QuamemexTimeCodes>(new TransportChannelConfig { TopicName = "STF-TimeCode", QoS = QosProfile.ControlState, MultiCastGroup = multiCastGroup });
            // Samples arrive only after this handler is attached. Until then CurrentTimecode stays
            // null and both format properties report Invalid.
            _timeCodesSubscriber.DataInstanceUpdated += OnReceivedTvTimesCode;

            // Set only after the handler is attached.
            Initialized = true;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion IDisposable

        #region IProvider impl

        /// <summary>
        /// Reports Invalid until the first sample arrives, then follows whatever the current
        /// timecode carries.
        /// </summary>
        public BroadcastResolution BroadcastResolution => CurrentTimecode?.Resolution ?? BroadcastResolution.Invalid;
        public BroadcastFramerate BroadcastFramerate => CurrentTimecode?.Framerate ?? BroadcastFramerate.FrameRateInvalid;
        public QuamemexTimecode CurrentTimecode { get; private set; }

        public event EventHandler<BroadcastResolution> BroadcastResolutionChanged;

        public event EventHandler<BroadcastFramerate> BroadcastFramerateChanged;

        public event EventHandler<QuamemexTimecode> TimecodeUpdate;

        #endregion IProvider impl

        #region IInitializable impl

        public bool Initialized { get; private set; }

        #endregion IInitializable impl
    }
}
