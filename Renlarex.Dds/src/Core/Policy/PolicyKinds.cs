// Missing pieces of the vendored DDS library: the kind enumerations of the QoS policies. Each
// keeps the numeric values of the matching native enumeration, since the policies convert them
// with plain casts.
using System;

namespace Renlarex.Dds.Core.Policy
{
    public enum HistoryKind
    {
        KeepLast,
        KeepAll,
    }

    public enum ReliabilityKind
    {
        BestEffort,
        Reliable,
    }

    public enum OwnershipKind
    {
        Shared,
        Exclusive,
    }

    public enum DurabilityKind
    {
        Volatile,
        TransientLocal,
        Transient,
        Persistent,
    }

    public enum LivelinessKind
    {
        Automatic,
        ManualByParticipant,
        ManualByTopic,
    }

    public enum DestinationOrderKind
    {
        ByReceptionTimestamp,
        BySourceTimestamp,
    }

    public enum DestinationOrderScopeKind
    {
        Instance,
        Topic,
    }

    public enum PresentationAccessScopeKind
    {
        Instance,
        Topic,
        Group,
        HighestOffered,
    }

    public enum PublishModeKind
    {
        Synchronous,
        Asynchronous,
    }

    public enum ServiceKind
    {
        NoService,
        Persistence,
        Queuing,
        Routing,
        Recording,
        Replay,
        DatabaseIntegration,
        WebIntegration,
        ObservabilityCollector,
    }

    public enum TypeConsistencyKind
    {
        DisallowTypeCoercion,
        AllowTypeCoercion,
        AutoTypeCoercion,
    }

    /// <summary>Which instances a DataReader may remove when it runs out of instance resources.</summary>
    public enum InstanceRemovalKind
    {
        NoInstance,
        EmptyInstances,
        FullyProcessedInstances,
        AnyInstance,
    }

    /// <summary>Which instances a DataWriter may replace when it runs out of instance resources.</summary>
    public enum InstanceReplacementKind
    {
        Unregistered,
        Alive,
        Disposed,
        AliveThenDisposed,
        DisposedThenAlive,
        AliveOrDisposed,
    }

    /// <summary>
    /// The builtin transports; several spellings of the same transport are in use.
    /// </summary>
    [Flags]
    public enum TransportBuiltinMask
    {
        None = 0,
        UdpV4 = 1 << 0,
        Shmem = 1 << 1,
        UdpV6 = 1 << 3,
        UdpV4Wan = 1 << 4,
        TcpV4 = 1 << 5,

        UdPv4 = UdpV4,
        SharedMemory = Shmem,
        Udpv6 = UdpV6,
        UDPv6 = UdpV6,
        Udpv4Wan = UdpV4Wan,
        UDPv4WAN = UdpV4Wan,
    }

    public enum WireProtocolAutoKind
    {
        RtpsAutoIdFromIp,
        RtpsAutoIdFromMac,
        RtpsAutoIdFromUuid,
    }

    public enum TransportMulticastKind
    {
        Automatic,
        Unicast,
    }

    [Flags]
    public enum ThreadSettingsKind : uint
    {
        None = 0,
        FloatingPoint = 0x01,
        Stdio = 0x02,
        RealtimePriority = 0x04,
        PriorityEnforce = 0x08,
        CancelAsynchronous = 0x10,
    }

    public enum CpuRotationKind
    {
        NoRotation,
        RoundRobinRotation,
    }

    public enum RemoteParticipantPurgeKind
    {
        LivelinessBased,
        NoPurge,
    }

    public enum PersistentSynchronizationKind
    {
        Normal,
        Full,
        Off,
    }

    public enum PersistentJournalKind
    {
        Delete,
        Truncate,
        Persist,
        Memory,
        Wal,
        Off,
    }

    public enum InstanceStateConsistencyKind
    {
        NoRecoverInstanceStateConsistency,
        RecoverInstanceStateConsistency,
    }

    public enum IgnoredEntityReplacementKind
    {
        NoReplacement,
        NotAliveFirstReplacement,
    }

    public enum CdrPaddingKind
    {
        ZeroCdrPadding,
        NotSetCdrPadding,
        AutoCdrPadding,
    }

    [Flags]
    public enum BuiltinPluginKind
    {
        None = 0,
        Spdp = 1 << 0,
        Sedp = 1 << 1,
        Spdp2 = 1 << 3,
    }

    [Flags]
    public enum BuiltinChannelsKind
    {
        None = 0,
        ServiceRequest = 1 << 0,
        ServiceRequestTopicQuery = 1 << 1,
    }

    public enum AcknowledgmentModeKind
    {
        Protocol,
        ApplicationAuto,
        ApplicationOrderedAuto,
        ApplicationExplicit,
    }

    /// <summary>Verbosity levels of forwarded log messages, as syslog numbers them.</summary>
    public enum SyslogVerbosity
    {
        Silent = -1,
        Emergency = 0,
        Alert = 1,
        Critical = 2,
        Error = 3,
        Warning = 4,
        Notice = 5,
        Informational = 6,
        Debug = 7,
    }

    /// <summary>Compression algorithms, as a bit mask.</summary>
    [Flags]
    public enum CompressionId : uint
    {
        None = 0,
        Zlib = 1 << 0,
        Bzip2 = 1 << 1,
        Lz4 = 1 << 2,
    }
}
