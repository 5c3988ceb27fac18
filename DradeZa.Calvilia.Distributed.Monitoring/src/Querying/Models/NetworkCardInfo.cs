/*
 * Describes one network card with usage, speed, status text and IP addresses; the constructor
 * starts the address list empty so callers can add to it at once.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class NetworkCardInfo
	{
		public NetworkCardInfo()
		{
			IpAddresses = new List<string>();
		}

		public string Name { get; set; }
		public double Usage { get; set; }
		public string Description { get; set; }
		public string Status { get; set; }
		public string ConnectionState { get; set; }
		public double Speed { get; set; }
		public IList<string> IpAddresses { get; set; }
	}
}
