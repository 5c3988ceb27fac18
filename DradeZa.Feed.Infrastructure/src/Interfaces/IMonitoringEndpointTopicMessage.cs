/*
 * Describes a topic message queued for monitoring by topic name, payload, time stamp and delete
 * flag; the reception variant adds a nullable transmission time, an instance count and the sample
 * info reader of the received sample.
 */
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IMonitoringEndpointTopicMessage
{
    string TopicName { get; }

    IDataTransportType Message { get; }

    DateTime TimeStamp { get; }

    bool IsDelete { get; }
}

internal interface IMonitoringEndpointTopicReceptionMessage : IMonitoringEndpointTopicMessage
{
    TimeSpan? TransmissionTime { get; }

    int InstanceCount { get; }

    ISampleInfoReader SampleInfoReader { get; }
}
