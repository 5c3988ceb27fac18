/*
 * Builds one fixed communication setup and hands it to the network-settings factory when
 * Initialize is called, while the multicast group property forwards to the meta channel handler.
 * The setup has empty IPv4 and IPv6 interface lists and initial peers, and a single UDP over IPv4
 * transport with multicast on, usage ALL, and use for discovery.
 */
using System.Collections.Generic;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.Internal;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;

namespace DradeZa.Feed.Services.Internal
{
    internal class ServiceLocatorConfigurationService : ITsfServiceLocatorConfiguration
    {
        private readonly IDdsNetworkSettingsFactory _networkSettingsFactory;
        private readonly IInternalMetaChannelHandler _internalMetaChannelHandler;
        private readonly CommunicationSettings _communicationSettings;
        
        public ServiceLocatorConfigurationService(IDdsNetworkSettingsFactory networkSettingsFactory, IInternalMetaChannelHandler internalMetaChannelHandler)
        {
            _communicationSettings = new CommunicationSettings
            {
                AllowedInterfaces_IpV4 = new List<string>(),
                AllowedInterfaces_IpV6 = new List<string>(),
                AllowedTransports = new List<AllowedTransportSetting>()
                {
                    new UdpOverIPv4TransportSetting
                    {
                        MultiCast = true,
                        Usage=NetworkSettingsUsage.ALL,
                        UseForDiscovery= true
                    }
                },
                InitialPeers = new List<string>()
            };

            Ensure.That(networkSettingsFactory, nameof(networkSettingsFactory)).IsNotNull();
            Ensure.That(internalMetaChannelHandler, nameof(internalMetaChannelHandler)).IsNotNull();
            
            _networkSettingsFactory = networkSettingsFactory;
            _internalMetaChannelHandler = internalMetaChannelHandler;
        }
        
        /// <summary>
        /// Initialized becomes true only after the factory's Initialize returns, so it stays false
        /// if that call throws.
        /// </summary>
        public void Initialize()
        {
            _networkSettingsFactory.Initialize(_communicationSettings);
            Initialized = true;
        }

        /// <summary>
        /// Returns the same object that Initialize passes to the factory.
        /// </summary>
        public CommunicationSettings CommunicationSettings=>_communicationSettings;

        /// <summary>
        /// Nothing is stored here; reads and writes go straight to the meta channel handler.
        /// </summary>
        public int MetaChannelMultiCastGroup
        {
            get => _internalMetaChannelHandler.MetaChannelMultiCastGroup;
            set => _internalMetaChannelHandler.MetaChannelMultiCastGroup = value;
        }

        public bool Initialized { get; private set; }
    }
}
