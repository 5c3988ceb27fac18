/*
 * Optional per-topic figures; every member is nullable, so each may be absent independently of the
 * others.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointTopicDetails
{
    IMonitoringEndpointTopicTransmissionStatistic? TransmissionStatistic { get; }
    DateTime? LastSent { get; }
    DateTime? LastReceived { get; }
    ulong? InstanceCount { get; }
}
