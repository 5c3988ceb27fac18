/*
 * Turns a stored CommunicationSettings object into transport objects and address lists for the
 * data bus. Initialize stores the settings and marks the instance initialized, and every getter
 * reads that one field. Each getter falls back to a default when the field or the part it needs is
 * null or empty, so calls made before Initialize still return usable values. GetAllowedTransports
 * filters the configured transport settings by usage and maps each setting type onto its matching
 * transport constructor.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;

namespace DradeZa.Feed.Services.Internal
{
    internal class DdsNetworkSettingsFactory : IDdsNetworkSettingsFactory, IInitializable
    {
        /// <summary>
        /// Null until Initialize is called, which is why every getter reads it through a
        /// null-conditional access.
        /// </summary>
        private CommunicationSettings? _communicationSettings;

        /// <summary>
        /// Returns null both when no settings are stored and when the settings carry no list; the
        /// public overload treats both the same way.
        /// </summary>
        private IList<AllowedTransportSetting> GetAllowedTransports()
        {
            return _communicationSettings?.AllowedTransports;
        }
        
        /// <summary>
        /// Nothing stops a second call; it replaces the settings that every getter reads, and
        /// Initialized stays true.
        /// </summary>
        public void Initialize(CommunicationSettings communicationSettings)
        {
            _communicationSettings = communicationSettings;
            Initialized = true;
        }

        public IList<TransportSettingsBase> GetAllowedTransports(NetworkSettingsUsage usageFor)
        {
            var allowedTransports = GetAllowedTransports();
            if (allowedTransports is null || allowedTransports.IsEmpty())
            {
                // With nothing configured, a single IPv4 UDP transport is returned; by the
                // argument order used below, this means multicast on, used for discovery,
                // multicast TTL 2 and a maximum message size of 1400.
                return new List<TransportSettingsBase>
                {
                    new UdpOverIPv4Transport(true, true, 2, 1400)
                };
            }
            
            var result = new List<TransportSettingsBase>();
            // Keeps the entries whose Usage, as tested by In, is the requested usage or ALL, in
            // configuration order. If a non-empty list has no match, the result is empty and the
            // default UDP transport is not added.
            var allowedForUsage = allowedTransports.Where(x => x.Usage.In(usageFor, NetworkSettingsUsage.ALL)).ToList();

            foreach (var allTransport in allowedForUsage)
            {
                // Each case copies the setting's fields, in constructor order, into the transport
                // type of the same name.
                switch (allTransport)
                {
                    case UdpOverIPv4TransportSetting networkSettings:
                        result.Add(new UdpOverIPv4Transport(networkSettings.MultiCast, networkSettings.UseForDiscovery, networkSettings.MulticastTtl, networkSettings.MessageSizeMax));
                        break;
                    case UdpOverIPv6TransportSetting networkSettings:
                        result.Add(new UdpOverIPv6Transport(
                            networkSettings.MultiCast, 
                            networkSettings.UseForDiscovery, 
                            networkSettings.MulticastTtl,
                            networkSettings.MessageSizeMax));
                        break;
                    case SharedMemoryTransportSetting networkSettings:
                        result.Add(new SharedMemoryTransport(networkSettings.UseForDiscovery, networkSettings.MessageSizeMax));
                        break;
                    case TcpOverLanIPv4TransportSetting networkSettings:
                        result.Add(new TcpOverLanIPv4Transport(networkSettings.UseForDiscovery, networkSettings.Port, networkSettings.MessageSizeMax));
                        break;
                    case DiscoverableTcpOverWanIPv4TransportSetting networkSettings:
                        // IPAddress.Parse throws for text that is not an IP address, so one bad
                        // PublicAddress makes the whole call fail.
                        result.Add(new DiscoverableTcpOverWanIPv4Transport(
                            System.Net.IPAddress.Parse(networkSettings.PublicAddress),
                            networkSettings.PublicPort,
                            networkSettings.UseForDiscovery, 
                            networkSettings.LocalPort,
                            networkSettings.MessageSizeMax));
                        break;
                    case UndiscoverableTcpOverWanIPv4TransportSetting networkSettings:
                        result.Add(new UndiscoverableTcpOverWanIPv4Transport(networkSettings.UseForDiscovery, networkSettings.MessageSizeMax));
                        break;
                    case UdpOverWanIPv4TransportSetting networkSettings:
                        result.Add(new UdpOverWanIPv4Transport(
                            System.Net.IPAddress.Parse(networkSettings.PublicAddress),
                            networkSettings.PublicPort,
                            networkSettings.UseForDiscovery, 
                            networkSettings.LocalPort,
                            networkSettings.MessageSizeMax));
                        break;
                    default:
                        // An unlisted setting type aborts the whole call instead of being skipped.
                        throw new System.NotSupportedException($"The given transport setting {allTransport.GetType().FullName} is not supported.");
                }
            }
            
            return result;
        }

        public IList<string> GetInitialPeers()
        {
            // An empty list replaces a null or empty setting, so callers never receive null.
            if (_communicationSettings?.InitialPeers is null || _communicationSettings.InitialPeers.IsEmpty())
            {
                return new List<string>();
            }
            return _communicationSettings.InitialPeers;
        }

        public IList<string> AllowedNicIpV4()
        {
            if (_communicationSettings?.AllowedInterfaces_IpV4 is null || _communicationSettings.AllowedInterfaces_IpV4.IsEmpty())
            {
                return new List<string>();
            }
            return _communicationSettings?.AllowedInterfaces_IpV4;
        }

        public IList<string> AllowedNicIpV6()
        {
            if (_communicationSettings?.AllowedInterfaces_IpV6 is null || _communicationSettings.AllowedInterfaces_IpV6.IsEmpty())
            {
                return new List<string>();
            }
            return _communicationSettings?.AllowedInterfaces_IpV6;
        }

        public IList<string> AllowedWanNicIpV4()
        {
            if (_communicationSettings?.AllowedInterfaces_WANIpV4 is null || _communicationSettings.AllowedInterfaces_WANIpV4.IsEmpty())
            {
                return new List<string>();
            }
            return _communicationSettings.AllowedInterfaces_WANIpV4;
        }

        /// <summary>
        /// OnlyData is used when no settings are stored or when the setting itself is null.
        /// </summary>
        public FlowController GetStateInfoFlowController()
        {
            return _communicationSettings?.StateInfoFlowController ?? FlowController.OnlyData;
        }

        public bool IsDebugMode => _communicationSettings?.DebugMode ?? false;

        /// <summary>
        /// Set only by Initialize; ExtendedServiceFactory reads it through IInitializable to decide
        /// whether to run a registered initializer.
        /// </summary>
        public bool Initialized { get; private set; }
    }
}
