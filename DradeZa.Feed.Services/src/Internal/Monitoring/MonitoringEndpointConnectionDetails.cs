/*
 * Plain settable property bag with no checks of its own. FailoverStratum is nullable, so a missing
 * stratum stays distinct from zero.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointConnectionDetails : IMonitoringEndpointConnectionDetails
    {
        public int DomainId { get; set; }
        public int? FailoverStratum { get; set; }
        public FailoverFailbackMode FailoverFailbackMode { get; set; }
        public bool IsMaster { get; set; }
        public string FailoverGroupName { get; set; }
        public IEnumerable<string> Partitions { get; set; }
    }
}
