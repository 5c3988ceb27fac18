/*
 * Publishes a Heartbeat message on a timer for one participant. Initialize stores the
 * configuration, initializes the bus handler if needed, creates the Heartbeat publisher and builds
 * a stopped timer whose Elapsed handler publishes. Initialize has to run before Start, Stop or
 * Dispose can work with the timer. Start and Stop toggle a running flag, and the timer only starts
 * when the configuration says heartbeats are sent.
 */
using System;
using System.Timers;

using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using EnsureThat;
using DradeZa.Feed.Services.Extensions;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

using Timer = System.Timers.Timer;

namespace DradeZa.Feed.Services.Internal
{
    internal class InternalHeartbeatPublisher : IHeartbeatPublisher, IDisposable
    {
        /// <summary>
        /// Default cycle in milliseconds, the unit System.Timers.Timer uses; the Heartbeat's
        /// CycleDuration carries the same number.
        /// </summary>
        private const int TICKER_INTERVAL = 1000;

        private string _participantId;
        private IParticipantConfig _participantConfig;
        /// <summary>
        /// Becomes true on Start even when heartbeats are disabled and the timer never starts, so a
        /// second Start does nothing.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Records that Initialize created the timer and hooked TimerOnElapsed, so Dispose only
        /// touches the timer when it exists.
        /// </summary>
        private bool _timerEventBound;
        private Timer _timer;
        private readonly IInternalDataMessageBusHandler _internalDataMessageBusHandler;
        private int _cycleDuration;


        private readonly ILoggingTraceHandler _traceHandler;
        private IDataPublisher<Heartbeat> _publisher;

        public InternalHeartbeatPublisher(ILoggingTraceHandler loggingTraceHandler, IInternalDataMessageBusHandler internalDataMessageBusHandler)
        {
            Ensure.That(loggingTraceHandler, "loggingTraceHandler").IsNotNull();
            Ensure.That(internalDataMessageBusHandler, "internalDataMessageBusHandler").IsNotNull();

            _internalDataMessageBusHandler = internalDataMessageBusHandler;
            _traceHandler = loggingTraceHandler;
        }

        /// <summary>
        /// Takes the cycle from the configuration, or 1000 ms when none is given, and then raises
        /// it to at least 50. Examples: null gives 1000, 20 gives 50, and 200 stays 200.
        /// </summary>
        internal void SetParticipantConfig(IParticipantConfig participantConfig)
        {
            _participantConfig = participantConfig;
            _participantId = participantConfig.Id;

            _cycleDuration = _participantConfig.HeartbeatCycleDuration ?? TICKER_INTERVAL;

            if (_cycleDuration < 50)
            {
                // Enforce a reasonable minimal heartbeat cycle duration.
                _cycleDuration = 50;
            }
        }

        public void Initialize(IParticipantConfig participantConfig)
        {
            SetParticipantConfig(participantConfig);

            // Initializes the bus only when it has not been initialized yet, so an existing bus
            // and its settings are reused.
            if (!_internalDataMessageBusHandler.Initialized)
            {
                _internalDataMessageBusHandler.InitializeBus(participantConfig);
            }


            // The channel uses a fixed topic and continuous-data QoS, and a missing multicast
            // group becomes -1. The as cast yields null if the created participant is not an
            // IDataPublisher<Heartbeat>.
            _publisher = _internalDataMessageBusHandler.CreatePublisher<Heartbeat>(new TransportChannelConfig
            {
                TopicName = "STF-Heartbeat",
                TopicGroupName = "STF-HEARTBEAT-GROUP",
                MultiCastGroup = participantConfig.HeartBeatMultiCastGroup ?? -1,
                ParticipantType = typeof(Heartbeat),
                QoS = QosProfile.ContinuousDataDefault,
                ParticipantConfigType = typeof(DataPublisherConfig),
                ParticipantTransportType = typeof(Heartbeat)
            }) as IDataPublisher<Heartbeat>;

            // The cycle becomes the timer interval, and Stop keeps the timer from firing until
            // Start is called.
            _timer = new Timer(_cycleDuration);
            _timer.Stop();
            _timer.Elapsed += TimerOnElapsed;

            _timerEventBound = true;
        }

        /// <summary>
        /// Runs on each timer tick, on a thread-pool thread since no synchronizing object is set.
        /// It formats the current UTC time once and uses that same string in both the trace message
        /// and the published Heartbeat, along with the cycle duration.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            var timeStamp = DateTime.UtcNow.FormatSTDateTimeFormat();
            _traceHandler.Message($"Send heartbeat for participant {_participantConfig.Configuration.ParticipantName}: (Id={_participantId}, Timestamp={timeStamp}, Cycle={_cycleDuration}).");

            _publisher.Publish(new Heartbeat
            {
                ParticipantId = _participantId,
                TimeStamp = timeStamp,
                CycleDuration = _cycleDuration
            });
        }

        /// <summary>
        /// When DoSendHeartbeat is false, the timer stays stopped but the publisher still counts as
        /// running.
        /// </summary>
        public void Start()
        {
            if (_running) return;

            if (_participantConfig.DoSendHeartbeat())
            {
                _traceHandler.Message($"Start heartbeat for participant {_participantConfig.Configuration.ParticipantName} ({_participantConfig.ParticipantType}).");
                _timer.Start();
            }

            _running = true;
        }

        public void Stop()
        {
            if (!_running) return;

            // Stopping an already idle timer, the case where heartbeats were disabled at Start,
            // has no effect.
            _timer.Stop();
            _running = false;
            _traceHandler.Message($"Stop heartbeat for participant {_participantConfig.Configuration.ParticipantName} ({_participantConfig.ParticipantType}).");
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Stops the publisher first if it is running, then unhooks and disposes the timer.
        /// Resetting the flag makes a second Dispose skip the timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            if (_running)
            {
                Stop();
            }

            if (_timerEventBound)
            {
                _timer.Elapsed -= TimerOnElapsed;
                _timerEventBound = false;

                _timer.Dispose();
            }
        }
    }
}
