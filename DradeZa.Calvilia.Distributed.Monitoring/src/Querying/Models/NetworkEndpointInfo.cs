/*
 * Groups a computer's network cards under its name; the card list cannot be replaced after
 * construction, and it is either a new empty list or the caller's own list, which is not checked
 * for null.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class NetworkEndpointInfo
	{
		public NetworkEndpointInfo()
		{
			NetworkCards = new List<NetworkCardInfo>();
		}

		public NetworkEndpointInfo(IList<NetworkCardInfo> networkCards)
		{
			NetworkCards = networkCards;
		}

		public string ComputerName { get; set; }
		public string Connected { get; set; }
		public IList<NetworkCardInfo> NetworkCards { get; }
	}
}
