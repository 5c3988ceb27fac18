/*
 * Publishes a snapshot of the host environment on the STF-MonitoringEnvironment topic and reports
 * it to the monitoring metrics sink on every heartbeat. Initialize builds the snapshot from
 * System.Environment, creates the publisher and then subscribes to the shared timer. The same
 * record is re-sent each tick without being rebuilt. Dispose removes the subscription only if
 * Initialize completed.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointEnvironmentPublisher : IMonitoringEndpointEnvironmentPublisher
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;
        private readonly ILoggingApplicationHandler _loggingHandler;
        /// <summary>
        /// Captured once in Initialize, so later host changes, such as a renamed machine, are not
        /// reflected in what is sent.
        /// </summary>
        private DataModel.MonitoringEndpointEnvironmentDetails _monitoringEndpointEnvironment;
        private IDataPublisher<DataModel.MonitoringEndpointEnvironmentDetails> _monitoringEndpointEnvironmentPublisher;

        public MonitoringEndpointEnvironmentPublisher(IMetaChannelHandler metaChannelHandler, IMonitoringEndpointTimer monitoringEndpointTimer, ILoggingApplicationHandler loggingHandler)
        {
            Ensure.That(metaChannelHandler, "metaChannelHandler").IsNotNull();
            Ensure.That(monitoringEndpointTimer, "monitoringEndpointTimer").IsNotNull();
            Ensure.That(loggingHandler, "loggingHandler").IsNotNull();
            _metaChannelHandler = metaChannelHandler;
            _monitoringEndpointTimer = monitoringEndpointTimer;
            _loggingHandler = loggingHandler;
        }

        private DataModel.MonitoringEndpointEnvironmentDetails CreateMonitoringEndpointEnvironment(IParticipantConfig participantConfig)
        {
            return new DataModel.MonitoringEndpointEnvironmentDetails
            {
                ParticipantId = participantConfig.Id,
                OsName = System.Environment.OSVersion.Platform.ToString(),
                OsVersion = System.Environment.OSVersion.VersionString,
                UserName = String.Concat(System.Environment.UserDomainName, @"\", System.Environment.UserName),
                HostName = System.Environment.MachineName,
            };
        }

        /// <summary>
        /// Heartbeat callback: publishes the cached snapshot, then reports it to the metrics sink
        /// the timer supplies.
        /// </summary>
        private void SendMonitoringEndpointEnvironment(ITsfMonitoringMetrics tsfMonitoringMetrics)
        {
            _monitoringEndpointEnvironmentPublisher.Publish(_monitoringEndpointEnvironment);
            tsfMonitoringMetrics.Report(_monitoringEndpointEnvironment);
        }

        public void Initialize(IParticipantConfig participantConfig)
        {
            // A null config is rejected before any field is assigned, which leaves the instance
            // uninitialized.
            Ensure.That(participantConfig, "participantConfig").IsNotNull();
            _monitoringEndpointEnvironment = CreateMonitoringEndpointEnvironment(participantConfig);
            _monitoringEndpointEnvironmentPublisher = (IDataPublisher<DataModel.MonitoringEndpointEnvironmentDetails>)_metaChannelHandler.CreatePublisher<DataModel.MonitoringEndpointEnvironmentDetails>(new TransportChannelConfig
            {
                TopicName = "STF-MonitoringEnvironment",
                MultiCastGroup = participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1,
                QoS = QosProfile.Burst
            });
            // Subscribing only after both the snapshot and the publisher are set means the first
            // heartbeat never sees either of them null.
            _monitoringEndpointTimer.SubscribeHeartBeat(SendMonitoringEndpointEnvironment);
            Initialized = true;

        }
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && Initialized)
            {
                // The same method group used to subscribe is passed here, so the delegates compare
                // equal and the subscription is removed.
                _monitoringEndpointTimer.UnSubscribeHeartBeat(SendMonitoringEndpointEnvironment);
            }
        }

        public bool Initialized { get; private set; }
    }
}
