using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// One published (or deleted) message queued for the topic usage monitoring.
/// </summary>
public interface IMonitoringEndpointTopicPublishMessage
{
    string TopicName { get; }

    IDataTransportType Message { get; }

    DateTime TimeStamp { get; }

    bool IsDelete { get; }
}
