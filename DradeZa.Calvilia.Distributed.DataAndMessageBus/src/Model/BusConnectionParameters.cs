/*
 * Collects the settings used to connect a bus manager: its name and role, domain, flow control,
 * partitions, failover behaviour, authorization properties, allowed transports, initial peers,
 * allowed network interfaces for each UDP flavour, and monitoring. The constructor gives each
 * collection property an empty instance, so callers can add to it directly without creating it
 * first.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusConnectionParameters
    {
        public string BusManagerName { get; set; }
        public string BusManagerRoleName { get; set; }
        public int BusDomainId { get; set; }
        public FlowController FlowController { get; set; }
        public IList<string> BusPartitions { get; set; }
        // A negative failover stratum value means no failover mode.
        public int FailoverStratum { get; set; }
        public FailoverFailbackMode FailoverFailbackMode { get; set; }
        public IDictionary<string, string> AuthorizationProperties { get; set; }
        public IList<TransportSettingsBase> AllowedTransports { get; set; }
        public IList<string> InitialPeers { get; set; }
        public IList<string> AllowedNetworkInterfacesUDPv4 { get; set; }
        public IList<string> AllowedNetworkInterfacesUDPv6 { get; set; }
        public IList<string> AllowedNetworkInterfacesUDPv4WAN { get; set; }
        public bool EnableMonitoring { get; set; }
        public int MonitoringDomainId { get; set; }

        public bool IsDebugMode { get; set; }


        /// <summary>
        /// Defaults are domain 0, an empty role name, failover stratum -1 so failover is off,
        /// automatic failover with manual failback, monitoring off on domain 0, and medium flow
        /// control. BusManagerName stays null and IsDebugMode stays false, since neither is set
        /// here.
        /// </summary>
        public BusConnectionParameters()
        {
            BusDomainId = 0;
            BusManagerRoleName = string.Empty;
            FailoverStratum = -1;
            AuthorizationProperties = new Dictionary<string, string>();
            // Each list starts as an empty Collection<T>, and assigning another IList through its
            // setter replaces it.
            BusPartitions = new System.Collections.ObjectModel.Collection<string>();
            AllowedTransports = new System.Collections.ObjectModel.Collection<TransportSettingsBase>();
            AllowedNetworkInterfacesUDPv4 = new System.Collections.ObjectModel.Collection<string>();
            AllowedNetworkInterfacesUDPv6 = new System.Collections.ObjectModel.Collection<string>();
            AllowedNetworkInterfacesUDPv4WAN = new System.Collections.ObjectModel.Collection<string>();
            InitialPeers = new System.Collections.ObjectModel.Collection<string>();
            FailoverFailbackMode = FailoverFailbackMode.AutomaticFailoverManualFailback;
            EnableMonitoring = false;
            MonitoringDomainId = 0;
            FlowController = FlowController.MediumFlow;
        }
    }
}
