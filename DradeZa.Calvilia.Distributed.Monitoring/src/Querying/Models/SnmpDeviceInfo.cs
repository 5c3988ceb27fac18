/*
 * Ties a device's IP address to its list of metric results; both start null because no constructor
 * sets them.
 */
using System.Collections.Generic;
using System.Net;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
    public class SnmpDeviceInfo
    {
        public IList<MetricResult> Values { get; set; }
        public IPAddress IpAddress { get; set; }
    }
}
