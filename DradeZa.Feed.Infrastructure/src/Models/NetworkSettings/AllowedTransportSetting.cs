/*
 * Models the transports a participant may use as an abstract base with one subclass per transport
 * kind. The base holds what every kind shares: its usage, whether discovery may use it and a
 * largest message size with a default. Subclasses add only their own values, such as a multicast
 * flag and TTL, a TCP port, or a public address with public and local ports. Kinds without extra
 * values get empty subclasses, so the runtime type alone tells them apart.
 */
namespace DradeZa.Feed.Infrastructure.Models.NetworkSettings
{
    /// <summary>
    /// One allowed transport and what it may be used for; the subclasses carry the settings of
    /// each transport kind.
    /// </summary>
    public abstract class AllowedTransportSetting
    {
        /// <summary>Default largest message size in bytes.</summary>
        public const int DEFAULT_MESSAGE_SIZE_MAX = 65507;

        public NetworkSettingsUsage Usage { get; set; }

        public bool UseForDiscovery { get; set; }

        /// <summary>
        /// Every subclass starts at the default unless configuration sets another size.
        /// </summary>
        public int MessageSizeMax { get; set; } = DEFAULT_MESSAGE_SIZE_MAX;
    }

    public class UdpOverIPv4TransportSetting : AllowedTransportSetting
    {
        public bool MultiCast { get; set; }

        /// <summary>
        /// Both UDP kinds start at 1 unless configuration sets another value.
        /// </summary>
        public int MulticastTtl { get; set; } = 1;
    }

    public class UdpOverIPv6TransportSetting : AllowedTransportSetting
    {
        public bool MultiCast { get; set; }

        public int MulticastTtl { get; set; } = 1;
    }

    public class SharedMemoryTransportSetting : AllowedTransportSetting
    {
    }

    public class TcpOverLanIPv4TransportSetting : AllowedTransportSetting
    {
        /// <summary>
        /// Being a ushort, the port is limited to 0 to 65535; it is 0 unless set.
        /// </summary>
        public ushort Port { get; set; }
    }

    public class DiscoverableTcpOverWanIPv4TransportSetting : AllowedTransportSetting
    {
        /// <summary>
        /// Public address and port are kept apart from the local port, so the two ports may differ.
        /// </summary>
        public string PublicAddress { get; set; }

        public ushort PublicPort { get; set; }

        public ushort LocalPort { get; set; }
    }

    public class UndiscoverableTcpOverWanIPv4TransportSetting : AllowedTransportSetting
    {
    }

    public class UdpOverWanIPv4TransportSetting : AllowedTransportSetting
    {
        public string PublicAddress { get; set; }

        public ushort PublicPort { get; set; }

        public ushort LocalPort { get; set; }
    }
}
