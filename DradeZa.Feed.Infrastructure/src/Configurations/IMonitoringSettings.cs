namespace DradeZa.Feed.Infrastructure.Configurations;

/// <summary>
/// Monitoring of a participant: whether its topics are monitored and on which multicast group
/// (-1 for none) the monitoring topics travel, and whether the data message bus itself is
/// monitored and in which domain.
/// </summary>
public interface IMonitoringSettings
{
    bool TsfMonitoringEnabled { get; }

    int TsfMonitoringMultiCastGroup { get; }

    bool DmbMonitoringEnabled { get; }

    int DmbMonitoringDomainId { get; }
}
