/*
 * Prepares a DDS participant QoS for the built-in UDPv4 transport. It sets the transport mask bit
 * and writes three properties: multicast enabled, multicast TTL and maximum message size. It also
 * adds or removes the default discovery locators. SetTransportSettings records in three flags
 * whether the incoming QoS already carried each property; a differing carried value wins, is
 * logged, and may be copied back into this object's own settings. UnsetTransportSettings reads
 * those flags to strip only the properties this instance wrote, so it expects SetTransportSettings
 * to have run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DradeZa.Calvilia.Base.Utility.Extension;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Logging.Interface;
using RtDomain = Renlarex.Dds.Domain;
using RtPolicy = Renlarex.Dds.Core.Policy;
using System.Globalization;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
	/// <summary>
	/// Settings for UDP transport over IPv4
	/// </summary>
	public sealed class UdpOverIPv4Transport : TransportSettingsBase, IEquatable<UdpOverIPv4Transport>
	{
		private const int DEFAULT_MULTICAST_TTL = 2;
		private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;
		/// <summary>
		/// Property keys written into and read from the participant QoS property map; the
		/// constructor values are rendered as invariant-culture strings under these keys.
		/// </summary>
		private const string MULTICAST_ENABLED_PROPERTY_NAME = "dds.transport.UDPv4.builtin.multicast_enabled";
		private const string MULTICAST_TTL_PROPERTY_NAME = "dds.transport.UDPv4.builtin.multicast_ttl";
		private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.UDPv4.builtin.parent.message_size_max";

		private const string DEFAULT_MULTICAST_GROUP_ADDRESS = "239.255.0.1";
		private const string UDPV4_USER_MULTICAST_FORMAT = "239.255.{0}.{1}";
		private const string DEFAULT_UNICAST_ADDRESS = "127.0.0.1";

		private static readonly Regex _transportLocatorsExpression = new Regex("^(\\d+@)?((builtin.udpv4|udpv4)://)?(?<address>.+)");
		private const string LOCATOR_PREFIX = "builtin.udpv4://";
		private const string DEFAULT_MULTICAST_DISCOVERY_LOCATOR = LOCATOR_PREFIX + DEFAULT_MULTICAST_GROUP_ADDRESS;
		private const string DEFAULT_UNICAST_DISCOVERY_LOCATOR = LOCATOR_PREFIX + DEFAULT_UNICAST_ADDRESS;


		private int _messageSizeMax;
		/// <summary>
		/// Each flag is true when the QoS passed to the last SetTransportSettings already held that
		/// property; UnsetTransportSettings leaves such properties in place, and while a flag is
		/// false it removes the property.
		/// </summary>
		private bool _externalQoSMulticast = false;
		private bool _externalQoSMulticastTtl = false;
		private bool _externalQoSMessageSizeMax = false;


		/// <summary>
		/// If true, then multicast for data and for discovery is enabled. If false, then only unicast is used.
		/// </summary>
		public bool HasMulticastSupport
		{
			get;
			private set;
		}

		/// <summary>
		/// Time-to-live for multicast for UDPv4. Has only an effect if <see cref="HasMulticastSupport"/> is set to true.
		/// </summary>
		public int MulticastTtl
		{
			get;
			private set;
		}
		
		public override int MessageSizeMax
		{
			get
			{
				return this._messageSizeMax;
			}
		}

		public override bool UsedForDiscovery
		{
			get;
		}


		public override string TransportPrefix
		{
			get { return LOCATOR_PREFIX.TrimEnd(':', '/'); }
		}

		public UdpOverIPv4Transport(bool hasMulticastSupport, bool useForDiscovery, int multicastTtl = DEFAULT_MULTICAST_TTL, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
		{
			// A TTL below 1 is rejected here, but messageSizeMax is stored without any range
			// check.
			Guard.ArgumentNotLowerThan(multicastTtl, 1, "multicastTtl");
			
			HasMulticastSupport = hasMulticastSupport;
			UsedForDiscovery = useForDiscovery;
			MulticastTtl = multicastTtl;
			this._messageSizeMax = messageSizeMax;
		}

		public UdpOverIPv4Transport() : this(hasMulticastSupport: true, useForDiscovery: true, multicastTtl: DEFAULT_MULTICAST_TTL, messageSizeMax: DEFAULT_MESSAGE_SIZE_MAX)
		{
		}


		/// <summary>
		/// Returns a new QoS built step by step: transport mask, then the three properties, then
		/// discovery. Each property follows the same rule: if absent or equal, it is written; if
		/// present and different, the existing value is kept and may overwrite this object's
		/// setting.
		/// </summary>
		internal override RtDomain.DomainParticipantQos SetTransportSettings(RtDomain.DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
		{
			// force enable UDP transport
			var transportMask = participantQos.TransportBuiltin.Mask;
			// ORing in the bit keeps whatever other built-in transports were already enabled.
			transportMask |= RtPolicy.TransportBuiltinMask.UdPv4;
			var transport = participantQos.TransportBuiltin.With(b => { b.Mask = transportMask; });
			participantQos = participantQos.WithTransportBuiltin(transport);

			// Set multicast aspect
#pragma warning disable CS0612
			var strMulticastSupport = GetDdsBooleanPropertyString(HasMulticastSupport);
#pragma warning restore CS0612
			// The flag is recorded before the comparison so that a matching external value still
			// counts as external and survives UnsetTransportSettings.
			_externalQoSMulticast = participantQos.Property.Value.ContainsKey(MULTICAST_ENABLED_PROPERTY_NAME);
			if (_externalQoSMulticast && participantQos.Property.Value[MULTICAST_ENABLED_PROPERTY_NAME].Value != strMulticastSupport)
			{
				var prop = participantQos.Property.Value[MULTICAST_ENABLED_PROPERTY_NAME];
				logger.StdkFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv4 multicast to {0}, different to new value {1}. Ignoring new value.", prop.Value, strMulticastSupport);
				// Only a carried "false" string is mirrored into HasMulticastSupport; any other
				// differing value is kept in the QoS while HasMulticastSupport stays as it was.
				if (prop.Value == GetDdsBooleanPropertyString(false))
				{
					logger.StdkFrameworkLoggingApplicationHandler.Warn("Disabling multicast for UDPv4 as requested by external QoS");
					HasMulticastSupport = false;
				}
			}
			else
			{
				var prop = participantQos.Property.With(p => { p[MULTICAST_ENABLED_PROPERTY_NAME] = strMulticastSupport; });
				participantQos = participantQos.WithProperty(prop);
			}

			// Set multicast TTL aspect
			string strMulticastTtl = MulticastTtl.ToString(CultureInfo.InvariantCulture);
			// Same pattern for the TTL, with the local value rendered in the invariant culture,
			// e.g. 2 becomes "2".
			_externalQoSMulticastTtl = participantQos.Property.Value.ContainsKey(MULTICAST_TTL_PROPERTY_NAME);
			if (_externalQoSMulticastTtl && participantQos.Property.Value[MULTICAST_TTL_PROPERTY_NAME].Value != strMulticastTtl)
			{
				var prop = participantQos.Property.Value[MULTICAST_TTL_PROPERTY_NAME];
				logger.StdkFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv4 multicast TTL to {0}, different to new value {1}. Ignoring new value.", prop.Value, strMulticastTtl);
				// A carried value that does not parse as an int leaves MulticastTtl unchanged; a
				// parsed value bypasses the constructor's lower bound of 1.
				if (int.TryParse(prop.Value, out var result))
				{
					logger.StdkFrameworkLoggingApplicationHandler.Warn("Updating multicast TTL for UDPv4 as requested by external QoS");
					MulticastTtl = result;
				}
			}
			else
			{
				var prop = participantQos.Property.With(p => { p[MULTICAST_TTL_PROPERTY_NAME] = strMulticastTtl; });
				participantQos = participantQos.WithProperty(prop);
			}

			// Set message size max aspect
			string strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
			// Same pattern for the maximum message size, e.g. the default 1400 becomes "1400".
			_externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
			if (_externalQoSMessageSizeMax && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
			{
				var prop = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
				logger.StdkFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv4 message size max to {0}, different to new value {1}. Ignoring new value.", prop.Value, strMessageSizeMax);
				if (int.TryParse(prop.Value, out var result))
				{
					logger.StdkFrameworkLoggingApplicationHandler.Warn("Updating message size max for UDPv4 as requested by external QoS");
					this._messageSizeMax = result;
				}
			}
			else
			{
				var prop = participantQos.Property.With(p => { p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax; });
				participantQos = participantQos.WithProperty(prop);
			}

			// Discovery is handled last so AddDiscoveryProperties sees HasMulticastSupport after
			// any external QoS has turned it off.
			if (UsedForDiscovery)
			{
				participantQos = this.AddDiscoveryProperties(participantQos, peersList);
			}
			else
			{
				participantQos = RemoveAllDiscoveryProperties(participantQos, peersList);
			}
			return participantQos;
		}

		/// <summary>
		/// Reverses SetTransportSettings: it clears the UDPv4 mask bit and drops each property
		/// whose flag says this instance, not the incoming QoS, supplied it. It then removes the
		/// default discovery locators.
		/// </summary>
		internal override RtDomain.DomainParticipantQos UnsetTransportSettings(RtDomain.DomainParticipantQos participantQos, IList<string> peersList)
		{
			// Remove UDPv4 transport
			var transportMask = participantQos.TransportBuiltin.Mask;
			// Clearing only this bit leaves other enabled transports untouched.
			transportMask &= ~RtPolicy.TransportBuiltinMask.UdPv4;
			var transport = participantQos.TransportBuiltin.With(b => { b.Mask = transportMask; });
			participantQos = participantQos.WithTransportBuiltin(transport);

			if (!_externalQoSMulticast && participantQos.Property.Value.ContainsKey(MULTICAST_ENABLED_PROPERTY_NAME))
			{
				var prop = participantQos.Property.With(b => { b.Remove(MULTICAST_ENABLED_PROPERTY_NAME); });
				participantQos = participantQos.WithProperty(prop);
			}

			if (!_externalQoSMulticastTtl && participantQos.Property.Value.ContainsKey(MULTICAST_TTL_PROPERTY_NAME))
			{
				var prop = participantQos.Property.With(b => { b.Remove(MULTICAST_TTL_PROPERTY_NAME); });
				participantQos = participantQos.WithProperty(prop);
			}

			if (!_externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
			{
				var prop = participantQos.Property.With(b => { b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME); });
				participantQos = participantQos.WithProperty(prop);
			}


			// Discovery cleanup runs regardless of UsedForDiscovery, since removing locators that
			// are not present has no effect on the lists.
			return RemoveAllDiscoveryProperties(participantQos, peersList);
		}

		internal override bool IsSupportedPeerFormat(string peer)
		{
			if (!UsedForDiscovery)
			{
				return false;
			}
			var match = _transportLocatorsExpression.Match(peer);
			if (!match.Success)
			{
				return false;
			}
			var hostType = Uri.CheckHostName(match.Groups["address"].Value);
			if (hostType == UriHostNameType.IPv4 || hostType == UriHostNameType.Dns) 
			{
				return true;
			}
			return false;
		}

		internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
		{
			return HasMulticastSupport ? string.Format(CultureInfo.InvariantCulture, UDPV4_USER_MULTICAST_FORMAT, domainId, multicastGroup + DEFAULT_MULTICAST_TTL) : null;
		}


		/// <summary>
		/// Removes only the two default locators from both the caller's peer list and the QoS
		/// discovery settings, and drops UDPv4 from the enabled transports; other peers stay. The
		/// caller's peersList is modified in place.
		/// </summary>
		private static RtDomain.DomainParticipantQos RemoveAllDiscoveryProperties(RtDomain.DomainParticipantQos participantQos, ICollection<string> peersList)
		{
			peersList.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);
			peersList.Remove(DEFAULT_UNICAST_DISCOVERY_LOCATOR);

			var discovery = participantQos.Discovery
				.With(b => { b.EnabledTransports.Remove("builtin.udpv4"); })
				.With(b => { b.InitialPeers.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); })
				.With(b => { b.InitialPeers.Remove(DEFAULT_UNICAST_DISCOVERY_LOCATOR); })
				.With(b => { b.MulticastReceiveAddresses.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); });
			return participantQos.WithDiscovery(discovery);
		}

		/// <summary>
		/// The loopback unicast locator is placed in both the QoS initial peers and the caller's
		/// peersList whatever the multicast setting. The multicast locator is added to or removed
		/// from the initial peers, multicast receive addresses and peersList according to
		/// HasMulticastSupport.
		/// </summary>
		private RtDomain.DomainParticipantQos AddDiscoveryProperties(RtDomain.DomainParticipantQos participantQos, ICollection<string> peersList)
		{
			var discovery = participantQos.Discovery
				.With(b => { b.EnabledTransports.EnsureContains("builtin.udpv4"); })
				.With(b => { b.InitialPeers.EnsureContains(DEFAULT_UNICAST_DISCOVERY_LOCATOR); });
			peersList.EnsureContains(DEFAULT_UNICAST_DISCOVERY_LOCATOR);
			if (HasMulticastSupport)
			{
				discovery = discovery
					.With(b => { b.InitialPeers.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); })
					.With(b => { b.MulticastReceiveAddresses.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); });
				peersList.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);
			}
			else
			{
				discovery = discovery
					.With(b => { b.InitialPeers.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); })
					.With(b => { b.MulticastReceiveAddresses.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR); });
				peersList.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);
			}
			return participantQos.WithDiscovery(discovery);
		}

		/// <summary>
		/// Compares the four settings by value; three of them can be changed by
		/// SetTransportSettings, so equality between two instances may change after that call.
		/// </summary>
		public bool Equals(UdpOverIPv4Transport other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return HasMulticastSupport == other.HasMulticastSupport &&
				   UsedForDiscovery == other.UsedForDiscovery &&
				   MulticastTtl == other.MulticastTtl &&
				   MessageSizeMax == other.MessageSizeMax;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// A non-null object of another type becomes null through the cast and so compares
			// unequal.
			return Equals(obj as UdpOverIPv4Transport);
		}

		public override int GetHashCode()
		{
			// Only UsedForDiscovery is hashed; it is fixed at construction and part of Equals, so
			// equal instances share a hash and the hash stays stable when the other settings
			// change.
			return UsedForDiscovery.GetHashCode();
		}

		

	}
}
