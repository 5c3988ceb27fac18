/*
 * Periodically publishes this participant's message bus metrics on the STF-MonitoringBusMetrics
 * topic and reports the same record to the monitoring metrics sink. Initialize creates the
 * publisher and a single details record stamped with the participant id, then subscribes to the
 * shared heartbeat timer. On each heartbeat the record is refreshed with send and receive rate
 * statistics from the topic usage publisher and the current master flag, then published and
 * reported. Dispose removes the heartbeat subscription, but only once Initialize has run.
 */
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointBusPublisher : IMonitoringEndpointBusPublisher
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private readonly IInternalDataMessageBusHandler _busEndpointHandler;
        private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;
        private readonly IMonitoringEndpointTopicUsagePublisher _monitoringEndpointTopicUsagePublisher;
        /// <summary>
        /// One record is reused for every heartbeat: it is created in Initialize with the
        /// participant id, and its metric fields are then overwritten in place on each send.
        /// </summary>
        private DataModel.MonitoringEndpointBusDetails _endpointBusDetails;
        /// <summary>
        /// Assigned in Initialize before the heartbeat subscription is added, so SendBusMetrics
        /// never runs while it is still null.
        /// </summary>
        private IDataPublisher<DataModel.MonitoringEndpointBusDetails> _busDetailsPublisher;

        public MonitoringEndpointBusPublisher(IMetaChannelHandler metaChannelHandler, IInternalDataMessageBusHandler busEndpointHandler, IMonitoringEndpointTimer monitoringEndpointTimer, IMonitoringEndpointTopicUsagePublisher monitoringEndpointTopicUsagePublisher)
        {
            Ensure.That(metaChannelHandler, "metaChannelHandler").IsNotNull();
            Ensure.That(busEndpointHandler, "busEndpointHandler").IsNotNull();
            Ensure.That(monitoringEndpointTimer, "monitoringEndpointTimer").IsNotNull();
            Ensure.That(monitoringEndpointTopicUsagePublisher, "monitoringEndpointTopicUsagePublisher").IsNotNull();
            _metaChannelHandler = metaChannelHandler;
            _busEndpointHandler = busEndpointHandler;
            _monitoringEndpointTimer = monitoringEndpointTimer;
            _monitoringEndpointTopicUsagePublisher = monitoringEndpointTopicUsagePublisher;
        }

        /// <summary>
        /// Copies the send-side figures into the bus statistics shape: min, max and median pass
        /// straight through, while the decimal average is narrowed to float, so 12.3456789m becomes
        /// roughly 12.34568.
        /// </summary>
        private MonitoringEndpointBusStatistics GetPublishStatistic()
        {
            var publishStatistic = _monitoringEndpointTopicUsagePublisher.GetPublishStatistic();
            return new MonitoringEndpointBusStatistics
            {
                MessagesPerSecMin = publishStatistic.MessagePerSecMin,
                MessagesPerSecMax = publishStatistic.MessagesPerSecMax,
                MessagesPerSecAvg = Convert.ToSingle(publishStatistic.MessagesPerSecAvg),
                MessagesPerSecMedian = publishStatistic.MessagesPerSecMedian
            };
        }
        /// <summary>
        /// Same mapping as GetPublishStatistic, applied to the receive-side figures.
        /// </summary>
        private MonitoringEndpointBusStatistics GetReceiveStatistic()
        {
            var receiveStatistic = _monitoringEndpointTopicUsagePublisher.GetReceiveStatistic();
            return new MonitoringEndpointBusStatistics
            {
                MessagesPerSecMin = receiveStatistic.MessagePerSecMin,
                MessagesPerSecMax = receiveStatistic.MessagesPerSecMax,
                MessagesPerSecAvg = Convert.ToSingle(receiveStatistic.MessagesPerSecAvg),
                MessagesPerSecMedian = receiveStatistic.MessagesPerSecMedian
            };
        }

        /// <summary>
        /// Heartbeat work: refreshes the shared record, publishes it on the bus, then reports the
        /// same record to the metrics sink the timer passes in.
        /// </summary>
        private void SendBusMetrics(ITsfMonitoringMetrics tsfMonitoringMetrics)
        {
            // The kilobyte counters and memory usage are written as zero on every send.
            _endpointBusDetails.KbReceived = 0;
            _endpointBusDetails.KbSent = 0;
            _endpointBusDetails.MemoryUsage = 0;
            _endpointBusDetails.SendStatistics = GetPublishStatistic();
            _endpointBusDetails.ReceiveStatistics = GetReceiveStatistic();
            // Master status is read fresh on each heartbeat, so a role change appears on the next
            // send; false is used if the handler is null.
            _endpointBusDetails.IsMaster = _busEndpointHandler?.IsMaster ?? false;
            _busDetailsPublisher.Publish(_endpointBusDetails);
            tsfMonitoringMetrics.Report(_endpointBusDetails);
        }
        /// <summary>
        /// This method group is the delegate that is both subscribed and unsubscribed. Two
        /// delegates for the same instance method compare equal, which lets Dispose remove exactly
        /// what Initialize added.
        /// </summary>
        private void QueueSendBusMetrics(ITsfMonitoringMetrics tsfMonitoringMetrics)
        {
            SendBusMetrics(tsfMonitoringMetrics);
        }

        public void Initialize(IParticipantConfig participantConfig)
        {
            // A missing Configuration or MonitoringSettings yields multicast group -1 instead of
            // throwing.
            _busDetailsPublisher = (IDataPublisher<DataModel.MonitoringEndpointBusDetails>)_metaChannelHandler.CreatePublisher<DataModel.MonitoringEndpointBusDetails>(new TransportChannelConfig
            {
                TopicName = "STF-MonitoringBusMetrics",
                MultiCastGroup = participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1,
                QoS = QosProfile.Burst
            });
            _endpointBusDetails = new DataModel.MonitoringEndpointBusDetails
            {
                ParticipantId = participantConfig.Id
            };
            _monitoringEndpointTimer.SubscribeHeartBeat(QueueSendBusMetrics);
            Initialized = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The Initialized guard stops Dispose from removing a subscription that was never
            // added.
            if (disposing && Initialized)
            {
                _monitoringEndpointTimer.UnSubscribeHeartBeat(QueueSendBusMetrics);
            }
        }

        public bool Initialized { get; private set; }
    }
}
