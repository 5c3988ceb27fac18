/*
 * Holds one monitoring topic message as settable data: its topic name, payload, timestamp and a
 * delete flag. The same properties serve both the publish-message interface and the plain message
 * interface.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointPublishMessage : IMonitoringEndpointTopicPublishMessage, IMonitoringEndpointTopicMessage
    {
        #region IMonitoringEndpointTopicPublishMessage

        public string TopicName { get; set; }

        public IDataTransportType Message { get; set; }

        public DateTime TimeStamp { get; set; }

        public bool IsDelete { get; set; }

        #endregion
    }
}
