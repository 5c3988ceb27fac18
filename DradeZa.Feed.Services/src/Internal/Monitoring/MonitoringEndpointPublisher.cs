/*
 * Builds a fixed endpoint record from the participant config, opens a reliable publisher for it,
 * and ties publishing to the shared heartbeat timer. Initialize must run before any heartbeat can
 * reach the callback, since the callback reads the record and publisher it sets. Each tick resends
 * the same record and then reports it to the metrics collector. Dispose acts only after a
 * completed Initialize.
 */
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    /// <summary>
    /// Announces this participant's id and name on the monitoring endpoint topic on every
    /// heartbeat, and removes the announcement on dispose.
    /// </summary>
    internal class MonitoringEndpointPublisher : IMonitoringEndpointPublisher
    {
        #region Fields

        private readonly IMetaChannelHandler _metaChannelHandler;

        private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;

        /// <summary>
        /// Built once in Initialize and never changed, so every heartbeat sends identical values,
        /// and Dispose deletes this same instance.
        /// </summary>
        private DataModel.MonitoringEndpoint _monitoringEndpoint;

        private IDataPublisher<DataModel.MonitoringEndpoint> _monitoringEndpointPublisher;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the dependencies; nothing is published or subscribed until Initialize runs.
        /// </summary>
        public MonitoringEndpointPublisher(IMetaChannelHandler metaChannelHandler, IMonitoringEndpointTimer monitoringEndpointTimer)
        {
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();
            Ensure.That(monitoringEndpointTimer, nameof(monitoringEndpointTimer)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
            _monitoringEndpointTimer = monitoringEndpointTimer;
        }

        #endregion

        #region Private

        /// <summary>
        /// Publishes first and reports second, with no null checks, so it relies on Initialize
        /// having set both fields.
        /// </summary>
        private void SendMonitoringEndpointInformation(ITsfMonitoringMetrics tsfMonitoringMetrics)
        {
            _monitoringEndpointPublisher.Publish(_monitoringEndpoint);

            tsfMonitoringMetrics.Report(_monitoringEndpoint);
        }

        #endregion

        #region IMonitoringEndpointPublisher

        public void Initialize(IParticipantConfig participantConfig)
        {
            Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();

            // Configuration is dereferenced without a null check here, unlike the multicast lookup
            // below.
            _monitoringEndpoint = new DataModel.MonitoringEndpoint
            {
                ParticipantId = participantConfig.Id, 
                ParticipantName = participantConfig.Configuration.ParticipantName
            };

            // A missing configuration or monitoring setting falls back to multicast group -1.
            _monitoringEndpointPublisher = (IDataPublisher<DataModel.MonitoringEndpoint>)_metaChannelHandler.CreatePublisher<DataModel.MonitoringEndpoint>(new TransportChannelConfig()
            {
                QoS = QosProfile.Reliable,
                TopicName = "STF-MonitoringEndpoint",
                MultiCastGroup = participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1
            });

            // The subscription comes after the publisher is created, because the callback uses the
            // publisher.
            _monitoringEndpointTimer.SubscribeHeartBeat(SendMonitoringEndpointInformation);

            // Set only after every earlier step succeeds, so if one throws, Dispose skips the
            // delete and unsubscribe.
            Initialized = true;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Initialized is never reset, so a second Dispose repeats the delete and unsubscribe.
            if (disposing && Initialized)
            {
                // Deletes the published instance before unsubscribing.
                _monitoringEndpointPublisher?.Delete(_monitoringEndpoint);
                _monitoringEndpointTimer?.UnSubscribeHeartBeat(SendMonitoringEndpointInformation);
            }
        }

        #endregion

        #region Properties

        public bool Initialized { get; private set; }

        #endregion
    }
}
