/*
 * Bus figures for an endpoint: kilobytes sent and received, memory use, and separate send and
 * receive message-rate statistics.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointBusDetails
{
    decimal KbSent { get; }
    decimal KbReceive { get; }
    decimal MemoryUsage { get; }
    IMonitoringEndpointMessageStatistic MessageSendStatistic { get; }
    IMonitoringEndpointMessageStatistic MessageReceiveStatistic { get; }
}
