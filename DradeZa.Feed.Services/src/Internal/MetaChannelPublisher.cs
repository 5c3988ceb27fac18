/*
 * Announces one participant on the meta channel. Initialize stores the participant id and config,
 * gets or creates publishers for the configuration and heartbeat topics, and attaches the timer
 * handler. Start runs the timer, which publishes a heartbeat on each tick, and publishes one
 * ParticipantConfiguration built from the config. Stop only halts the timer. Dispose stops the
 * timer, deletes the published configuration if it was running, detaches the handler and disposes
 * the timer. Start and Stop both require Initialize first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Timers;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Definitions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Services.Extensions;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal
{
    internal class MetaChannelPublisher : IMetaChannelPublisher
    {
        public bool Initialized { get; private set; }
       
        /// <summary>
        /// The period is in milliseconds, as System.Timers.Timer expects, so a heartbeat goes out
        /// about once per second.
        /// </summary>
        public const int TICKER_INTERVAL = 1000;
        private readonly IMetaChannelHandler _metaChannelHandler;
        private IDataPublisher<ParticipantConfiguration> _metaConfigTopicPublisher;
        private IDataPublisher<ParticipantHeartbeat> _participantHeartbeatPublisher;
        private string _participantId;
        private IParticipantConfig _participantConfig;

        /// <summary>
        /// With no SynchronizingObject, Elapsed is raised on thread-pool threads, so TimerOnElapsed
        /// can run alongside calls made on other threads.
        /// </summary>
        private readonly Timer _timer = new Timer(TICKER_INTERVAL);
        private bool _running;
        /// <summary>
        /// Records whether TimerOnElapsed is attached, so Dispose detaches it only once.
        /// </summary>
        private bool _timerEventBound;


        public MetaChannelPublisher(IMetaChannelHandler metaChannelHandler)
        {
            _metaChannelHandler = metaChannelHandler;
        }

        private void SetParticipant(IParticipant participant)
        {
            // A null participant leaves the id null, and that null is then sent in heartbeats and
            // in the configuration.
            _participantId = participant?.ParticipantId;
        }

        private void SetParticipantConfig(IParticipantConfig participantConfig)
        {
            _participantConfig = participantConfig;
        }


        private void CreateMetaConfigTopicPublisher()
        {
            // The config must be non-null whenever a publisher has to be created, because
            // Configuration is read from it; the multicast group becomes -1 when the configuration
            // or its monitoring settings are missing.
            if (!_metaChannelHandler.PublisherExist(out _metaConfigTopicPublisher))
                _metaConfigTopicPublisher =
                    (IDataPublisher<ParticipantConfiguration>)_metaChannelHandler.CreatePublisher<ParticipantConfiguration>(new TransportChannelConfig()
                    {
                        TopicName = "STF-ParticipantConfiguration",
                        QoS = QosProfile.Reliable_with_transient_local_durability,
                        MultiCastGroup =
                            _participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1
                    });
        }

        private void CreateParticipantHeartbeatPublisher()
        {
            // Uses the same lookup-or-create step and -1 multicast fallback as the configuration
            // publisher, but with the default QoS profile instead of transient-local durability.
            if (!_metaChannelHandler.PublisherExist(out _participantHeartbeatPublisher))
                _participantHeartbeatPublisher =
                    (IDataPublisher<ParticipantHeartbeat>)_metaChannelHandler.CreatePublisher<ParticipantHeartbeat>(new TransportChannelConfig()
                    {
                        TopicName = "STF-ParticipantHeartbeat",
                        QoS = QosProfile.TsfDefaultQos,
                        MultiCastGroup =
                            _participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1
                    });
        }

        public void Initialize(IParticipant participant, IParticipantConfig participantConfig)
        {
            SetParticipant(participant);
            SetParticipantConfig(participantConfig);
            // Both publisher factories read _participantConfig, so the two setters must run first.
            CreateMetaConfigTopicPublisher();
            CreateParticipantHeartbeatPublisher();
            // The handler is attached here, but the timer starts only in Start, so no heartbeat is
            // sent before Start.
            _timer.Elapsed += TimerOnElapsed;
            _timerEventBound = true;
            Initialized = true;
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick sends the stored id and the current UTC time as formatted by
            // FormatSTDateTimeFormat.
            _participantHeartbeatPublisher.Publish(new ParticipantHeartbeat()
            {
                Id = _participantId,
                LastSend =  DateTime.UtcNow.FormatSTDateTimeFormat()
            });
        }


        public void Start()
        {
            Ensure.That(Initialized, nameof(Initialized)).IsTrue();
            // Start while already running does nothing, so the configuration is published once per
            // Start/Stop cycle.
            if (_running)
                return;
            
            _timer.Start();
            // The top-level config values are defaults, replaced below when Configuration is
            // itself an IParticipantConfig.
            var participantType = _participantConfig.ParticipantType;
            var environment = _participantConfig.Environment;
            var theEvent = _participantConfig.Event;
            var sport = _participantConfig.Sport;
            var discipline = _participantConfig.Discipline?.Code;

            // If the participant config has another configuration we will favor that object
            if (_participantConfig.Configuration is IParticipantConfig participantConfig)
            {
                participantType = participantConfig.ParticipantType;
                environment = participantConfig.Environment;
                theEvent = participantConfig.Event;
                sport = participantConfig.Sport;
                discipline = participantConfig.Discipline?.Code;
            }
            
            // The type is matched by its string form, ignoring case, so a name that differs only
            // in case still maps to the same ParticipantTypeKind; a string with no match becomes
            // TimingDataFeedProvider.
            if (!Enum.TryParse<ParticipantTypeKind>(participantType.ToString(), true, out var participantTypeNormalized))
                participantTypeNormalized = ParticipantTypeKind.TimingDataFeedProvider;
            
            // A missing Configuration yields placeholder values: DomainId -1, FailoverStratum -2,
            // an empty failover group name and "Anonymous Participant". Event and Sport are
            // dereferenced without null checks, so both must be set.
            var participantConfiguration = new ParticipantConfiguration()
            {
                DomainId = _participantConfig.Configuration?.DomainId ?? -1,
                FailoverStratum = _participantConfig.Configuration?.FailoverStratum ?? -2,
                FailoverGroupName = _participantConfig.Configuration?.FailoverGroupName ?? "",
                ParticipantName = _participantConfig.Configuration?.ParticipantName ?? "Anonymous Participant",
                ParticipantType = participantTypeNormalized,
                Id = _participantId,
                Environment = (int) environment,
                EventCode = theEvent.Code,
                SportCode = sport.Code,
                DisciplineCode = discipline
            };
            
            // Partitions itself is not null-checked, unlike the collections below; no configuration gives none.
            participantConfiguration.Partitions
                .AddRange(_participantConfig.Configuration?.Partitions
                    .Select(p => p.GetBusPartitionDefinitionString()).ToList() ?? new List<string>());

            // Only enabled topics are listed. A topic with no MaxFrequency gets
            // Constants.Unlimited; otherwise its value is formatted by FormatTimeSpan.
            participantConfiguration.TopicConfigurations.AddRange(
                _participantConfig.Configuration?.TopicConfigurations?.Where(topic => topic.Enabled)
                    .Select(topic => new DataModel.TopicConfiguration()
                    {
                        TopicName = topic.TopicName,
                        MaxFrequency = topic.MaxFrequency?.FormatTimeSpan() ?? Constants.Unlimited
                    }).ToList() ?? new List<DataModel.TopicConfiguration>());

            participantConfiguration.DataContractConfigurations.AddRange(_participantConfig.Configuration?.DataModelAssemblies
                ?.Select(dataContract =>
                {
                    var assemblyName = new AssemblyName(dataContract);
                    return new DataModel.DataContractConfiguration()
                    {
                        FullName = dataContract,
                        Name = assemblyName.Name,
                        Version = assemblyName.Version == null
                            ? "0.0.0.0"
                            : $"{assemblyName.Version.Major}.{assemblyName.Version.Minor}.{assemblyName.Version.Build}.{assemblyName.Version.Revision}"
                    };
                }).ToList() ?? new List<DataModel.DataContractConfiguration>());
            
            // TimeToLive falls back to 3000 ms when unset. PayloadTypeFullNames is enumerated
            // without a null check, so each channel must supply it.
            participantConfiguration.RemoteCommandConfiguration.AddRange(_participantConfig.Configuration?.RemoteCommandChannels?.Select(x =>
            {
                var c = new RemoteCommandChannelConfiguration()
                {
                    TopicName = x.TopicName,
                    ChannelName = x.ChannelName,
                    MulticastGroup = x.MultiCastGroup,
                    TimeToLive = x.TimeToLive ?? (int) TimeSpan.FromSeconds(3).TotalMilliseconds
                };
                c.AllowedPayloadTypes.AddRange(x.PayloadTypeFullNames.ToList());
                return c;
            }).ToList() ??  new List<RemoteCommandChannelConfiguration>());

            // _running is set only after this publish returns. If anything above throws, the timer
            // is already running while _running stays false, so a later Start starts it again and
            // retries the publish.
            _metaConfigTopicPublisher.Publish(participantConfiguration);

            _running = true;
        }

        public void Stop()
        {
            // Stop also requires Initialize, and calling it while already stopped does nothing.
            Ensure.That(Initialized, nameof(Initialized)).IsTrue();
            if (!_running)
                return;

            // _running is cleared here, so a later Start restarts the timer and republishes.
            _timer.Stop();
            _running = false;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // The configuration entry is deleted only while running, so disposing after Stop
            // leaves the last published configuration in place.
            if (_running)
            {
                Stop();
                _metaConfigTopicPublisher?.Delete(new ParticipantConfiguration() { Id = _participantId });
            }

            if (_timerEventBound)
            {
                _timer.Elapsed -= TimerOnElapsed;
                _timerEventBound = false;
            }

            // The timer is disposed even when it was never started or the handler was never
            // attached.
            _timer.Dispose();
        }

        #endregion
    }
}
