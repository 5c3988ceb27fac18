using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Plain settings holder with no validation or defaults. Lists and the dictionary stay null
    /// unless assigned, and they are kept by reference, so changing them after assignment changes
    /// what this object holds. BusDomainId, FailoverStratum and MonitoringDomainId default to 0,
    /// and EnableMonitoring and IsDebugMode default to false.
    /// </summary>
    public class BusConnectionParameters
    {
        /// The name of the bus network manager which represents the local endpoint in the bus network.
        public string BusManagerName { get; set; }

        /// The (optional) role name of the bus network manager. It allows peers to filter between different bus network managers.
        public string BusManagerRoleName { get; set; }

        /// The domain ID of all the peers in the bus network. 
        public int BusDomainId { get; set; }

        /// The flow controller which is used to control the data flow of the participant.
        public FlowController FlowController { get; set; }

        /// The partitions that are used to filter the incoming data.
        public IList<string> BusPartitions { get; set; }

        /// Partition-based redundancy: Stratum (0, 1, 2, ...). Lower value is preferred over higher value.
        /// See documentation on "Failover and Failback in the Bus" for more infos.
        public int FailoverStratum { get; set; }

        /// Partition-based redundancy: FailoverFailbackMode determines behaviour in case of failover and/or failback.
        /// See documentation on "Failover and Failback in the Bus" for more infos.
        public FailoverFailbackMode FailoverFailbackMode { get; set; }

        /// Key-value pairs that are used to authorize and authenticate the bus network manager.
        public IDictionary<string, string> AuthorizationProperties { get; set; }

        /// The list of allowed transports that will be created when initializing the bus. Any list of TransportSettingsBase objects (for example UDP, TCP, Shmem) can be specified.
        public IList<TransportSettingsBase> AllowedTransports { get; set; }

        /// A list of locators (format: <transportclass>://<ip>:<port>) that are initial peers in the bus network.
        /// This parameter should contain all peers including the router if applicable.
        /// <para/>Example (Format: TransportType://ip:port) : { "udpv4://127.0.0.1:8090", "udpv4://127.0.0.1:8092", "udpv4://127.0.0.1:8094" }
        public IList<string> InitialPeers { get; set; }
        
        /// A list of IP addresses that are allowed. If not empty only IP addresses in this list can be used for network communication.
        /// <para/>Allows transports to be bound to a specific outgoing network interface. (For UDPv4 only; empty list means all interfaces are allowed.)
        public IList<string> AllowedNetworkInterfacesUDPv4 { get; set; }

        /// A list of IP addresses that are allowed. If not empty only IP addresses in this list can be used for network communication.
        /// <para/>Allows transports to be bound to a specific outgoing network interface. (For UDPv6 only; empty list means all interfaces are allowed.)
        public IList<string> AllowedNetworkInterfacesUDPv6 { get; set; }

        /// A list of public IP addresses that are allowed to be used for WAN communication.
        /// <para/>Allows transports to be bound to a specific WAN accessible network interface. (For UDPv4 only; empty list means all interfaces are allowed.)
        public IList<string> AllowedNetworkInterfacesUDPv4WAN { get; set; }

        /// If set to TRUE, Network Capture (monitoring) is turned on.
        public bool EnableMonitoring { get; set; }

        /// Conditionally set the domain prefix and prepend it to the domain ID of Monitoring Topics.
        public int MonitoringDomainId { get; set; }

        /// Conditionally sets additional properties to ease debugging in development (e.g. more verbose logging)
        public bool IsDebugMode { get; set; }
    }
}
