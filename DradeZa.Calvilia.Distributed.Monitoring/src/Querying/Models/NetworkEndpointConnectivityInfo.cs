/*
 * Records connectivity results for one endpoint: ping delay, packet errors, hop count, status text
 * and an IP address.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class NetworkEndpointConnectivityInfo
	{
		public string EndPoint { get; set; }
		public long PingDelay { get; set; }
		public long PacketErrors { get; set; }
		public int NumberOfHops { get; set; }
		public string Status { get; set; }
		public string IpAddress { get; set; }
	}
}
