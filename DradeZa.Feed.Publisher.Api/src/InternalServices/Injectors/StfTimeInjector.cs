/*
 * Tracks the latest STF time base received over the data bus and supplies it, mapped to any
 * requested type, for properties named StfTime. Init subscribes to the STF-TimeBase topic. Each
 * sample replaces the held stamp, starts a lifetime timer and signals Connected; a timer that
 * expires while its stamp is still held resets the stamp to invalid and signals Disconnected.
 * GetValue maps whatever stamp is held at call time, and RegisterForInjection, GetPropertyName and
 * GetValue all demand Init first.
 */
using System;
using EnsureThat;
using System.Threading.Tasks;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
using DradeZa.Feed.Infrastructure.Models.InjectorStamps;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    internal class StfTimeInjector : IGeneralInjector, IInitializable
    {
        private readonly IInternalDataMessageBusHandler _busHandler;
        private readonly ILifeTimeTimer _timer;
        /// <summary>
        /// One delegate instance, created in the constructor and passed to every SetTimer call.
        /// </summary>
        private readonly TimeCallBack _callBack;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly ILoggingTraceHandler _loggingTraceHandler;
        private readonly ITimeBaseSignalHub _timeBaseSignalHub;

        private IDataSubscriber<STFTimes> _gpsTimesSubscriber;
        private TimeBaseStamp _timeBaseStamp;
        private readonly IMapperService _mapperService;

        #region CTor..
        public StfTimeInjector(IInternalDataMessageBusHandler busHandler,
                                                  ILifeTimeTimer lifeTimeTimer,
                                                  ILoggingApplicationHandler loggingApplicationHandler,
                                                  ILoggingTraceHandler loggingTraceHandler,
                                                  IMapperService mapperService,
                                                  ITimeBaseSignalHub timeBaseSignalHub)
        {
            Ensure.That(busHandler, nameof(busHandler)).IsNotNull();
            Ensure.That(lifeTimeTimer, nameof(lifeTimeTimer)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            Ensure.That(loggingTraceHandler, nameof(loggingTraceHandler)).IsNotNull();
            Ensure.That(timeBaseSignalHub, nameof(timeBaseSignalHub)).IsNotNull();
            Ensure.That(mapperService, nameof(mapperService)).IsNotNull();

            _busHandler = busHandler;
            _loggingApplicationHandler = loggingApplicationHandler;
            _loggingTraceHandler = loggingTraceHandler;
            _timer = lifeTimeTimer;
            _callBack = OnLifeTimeReached;
            _timeBaseSignalHub = timeBaseSignalHub;
            _mapperService = mapperService;
            
            // Define internal mapping...
            if (!_mapperService.MappingAlreadyDefined<STFTimes, TimeBaseStamp>())
            {
                _mapperService.CreateMap<STFTimes, TimeBaseStamp>();
            }

            // Init..
            _timeBaseStamp = new TimeBaseStamp { IsValid = false };
        }
        #endregion

        #region Public member..
        public void Init(int multiCastGroup)
        {
            // The bus result is cast, so a subscriber that is not an IDataSubscriber<STFTimes>
            // throws InvalidCastException here.
            _gpsTimesSubscriber = (IDataSubscriber<STFTimes>)_busHandler.CreateSubscriber<STFTimes>(new TransportChannelConfig
            {
                TopicName = "STF-TimeBase",
                QoS = QosProfile.Telemetry,
                MultiCastGroup = multiCastGroup
            });
            _gpsTimesSubscriber.DataInstanceUpdated += OnGpsTimeReceived;
            Initialized = true;
        }
        private void OnLifeTimeReached(uint timerId, uint msg, nint dwUser, nint dw1, nint dw2)
        {
            // Each timer fires once here and is released whether or not its stamp is still
            // current.
            _timer.KillTimer(timerId);
            _loggingTraceHandler.Message($"Timer ID \"{timerId}\" released.");

            // dwUser carries the hash code of the stamp the timer was set for; if a newer sample
            // has replaced the held stamp with one of a different hash code, this timer is stale
            // and changes nothing.
            if ((_timeBaseStamp == null) || (_timeBaseStamp.GetHashCode() != dwUser))
            {
                return;
            }

            _timeBaseStamp = new TimeBaseStamp { IsValid = false };
            // Notification runs on the thread pool so the timer callback returns without waiting
            // on hub subscribers; the order of queued notifications is therefore not fixed.
            Task.Run(() =>
            {
                _timeBaseSignalHub.Notify(new GenericSignalContext<long>{ConnectionState = SignalConnectionState.Disconnected});
            }).ConfigureAwait(false);
        }

        private void OnGpsTimeReceived(object sender, IDataInstanceUpdatedEventArgs<STFTimes> e)
        {
            var stfTime = new TimeBaseStamp { IsValid = true, TimeStampUTC = e.DataSample.STFTime};
            stfTime.IsValid = true;
            // The timer runs for twice the sample's TimeToLife, e.g. 500 gives 1000 in the timer's
            // unit, so the stamp survives one missing sample when samples come every TimeToLife;
            // timers from earlier samples are not cancelled here and end in OnLifeTimeReached.
            var tmId = _timer.SetTimer(e.DataSample.TimeToLife * 2, _callBack, stfTime.GetHashCode());
            _loggingTraceHandler.Message($"Timer ID \"{tmId}\" created.");

            _timeBaseStamp = stfTime;
            Task.Run(() =>
            {
                _timeBaseSignalHub.Notify(new GenericSignalContext<long>{Data  = stfTime.TimeStampUTC, ConnectionState = SignalConnectionState.Connected});
            }).ConfigureAwait(false);
        }

        public void RegisterForInjection<TDest>()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            // Creates the mapping once per destination type; InjectorService calls this for each
            // matching property type.
            if (!_mapperService.MappingAlreadyDefined<TimeBaseStamp, TDest>())
            {
                _mapperService.CreateMap<TimeBaseStamp, TDest>();
            }
        }

        public string GetPropertyName()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            return nameof(TimeInjectors.StfTime);
        }

        public TDest GetValue<TDest>()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            // Convert the stdTime entry into TDest and return them...
            try
            {
                // Before any sample arrives this maps the invalid stamp set in the constructor.
                return _mapperService.Map<TimeBaseStamp, TDest>(_timeBaseStamp);
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex, $"Error while converting {nameof(TimeInjectors.StfTime)} to \"{typeof(TDest)}\".");
                _timeBaseSignalHub.Notify(new GenericSignalContext<long>{ConnectionState = SignalConnectionState.Error});
                // default is null for reference types, so the target property is cleared rather
                // than left with an old value.
                return default;
            }
        }

        public bool Initialized { get; private set; }
        #endregion
    }
}
