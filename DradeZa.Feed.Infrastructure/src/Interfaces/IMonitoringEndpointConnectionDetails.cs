/*
 * Connection view of an endpoint: bus domain, failover group, stratum and mode, master role, and
 * its partitions as plain strings.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Collections.Generic;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

public interface IMonitoringEndpointConnectionDetails
{
    int DomainId { get; }
    /// <summary>
    /// Nullable here, while DomainId always carries a value.
    /// </summary>
    int? FailoverStratum { get; }
    FailoverFailbackMode FailoverFailbackMode { get; }
    bool IsMaster { get; }
    string FailoverGroupName { get; }
    IEnumerable<string> Partitions { get; }
}
