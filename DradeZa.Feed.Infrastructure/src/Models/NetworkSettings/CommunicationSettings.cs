using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Infrastructure.Models.NetworkSettings
{
    /// <summary>
    /// Network settings of a participant: the allowed interfaces and transports, the initial peers
    /// and the flow controller for state information. Null or empty lists mean "no restriction".
    /// </summary>
    public class CommunicationSettings
    {
        public List<string> AllowedInterfaces_IpV4 { get; set; }

        public List<string> AllowedInterfaces_IpV6 { get; set; }

        public List<string> AllowedInterfaces_WANIpV4 { get; set; }

        public List<AllowedTransportSetting> AllowedTransports { get; set; }

        public List<string> InitialPeers { get; set; }

        public FlowController? StateInfoFlowController { get; set; }

        public bool DebugMode { get; set; }
    }
}
