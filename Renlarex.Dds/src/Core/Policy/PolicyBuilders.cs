// Missing pieces of the vendored DDS library: the second halves of the partial policy builders
// declared beside their policies. Each adds the copy constructor (the builder starts as a copy
// of a policy) and Build (a new immutable policy from the current settings).
namespace Renlarex.Dds.Core.Policy
{
    public partial class WriterDataLifecycleBuilder
    {
        /// <summary>
        /// The builder starts with every setting of the given policy, so a caller can take an
        /// existing policy, change one setting and call Build to get a variant; data must not be
        /// null, since each line reads a member of it.
        /// </summary>
        public WriterDataLifecycleBuilder(WriterDataLifecycle data)
        {
            AutodisposeUnregisteredInstances = data.AutodisposeUnregisteredInstances;
            AutopurgeUnregisteredInstancesDelay = data.AutopurgeUnregisteredInstancesDelay;
            AutopurgeDisposedInstancesDelay = data.AutopurgeDisposedInstancesDelay;
        }

        /// <summary>
        /// Each call creates a new WriterDataLifecycle from the builder's settings at that moment,
        /// so one builder can produce several policies as its settings change between calls.
        /// </summary>
        public WriterDataLifecycle Build() => new WriterDataLifecycle(this);
    }

    public partial class TransportPriorityBuilder
    {
        public TransportPriorityBuilder(TransportPriority data)
        {
            Value = data.Value;
        }

        public TransportPriority Build() => new TransportPriority(this);
    }

    public partial class TransportSelectionBuilder
    {
        public TransportSelectionBuilder(TransportSelection data)
        {
            // The collection of enabled transports is taken through ToBuilder, unlike the scalar
            // settings in the other builders here, which are assigned as they stand.
            EnabledTransports = data.EnabledTransports.ToBuilder();
        }

        public TransportSelection Build() => new TransportSelection(this);
    }

    public partial class TransportUnicastSettingsBuilder
    {
        public TransportUnicastSettingsBuilder(TransportUnicastSettings data)
        {
            // Transports goes through ToBuilder in the same way, while ReceivePort is a plain
            // value assigned directly.
            Transports = data.Transports.ToBuilder();
            ReceivePort = data.ReceivePort;
        }

        public TransportUnicastSettings Build() => new TransportUnicastSettings(this);
    }

    public partial class TypeConsistencyEnforcementBuilder
    {
        /// <summary>
        /// Every setting the builder holds here is read from the policy; a setting left out of this
        /// list would keep whatever value the builder starts with instead of the policy's value.
        /// </summary>
        public TypeConsistencyEnforcementBuilder(TypeConsistencyEnforcement data)
        {
            Kind = data.Kind;
            IgnoreSequenceBounds = data.IgnoreSequenceBounds;
            IgnoreStringBounds = data.IgnoreStringBounds;
            IgnoreMemberNames = data.IgnoreMemberNames;
            PreventTypeWidening = data.PreventTypeWidening;
            ForceTypeValidation = data.ForceTypeValidation;
            IgnoreEnumLiteralNames = data.IgnoreEnumLiteralNames;
        }

        public TypeConsistencyEnforcement Build() => new TypeConsistencyEnforcement(this);
    }

    public partial class TypeSupportBuilder
    {
        public TypeSupportBuilder(TypeSupport data)
        {
            PluginData = data.PluginData;
            CdrPaddingKind = data.CdrPaddingKind;
        }

        public TypeSupport Build() => new TypeSupport(this);
    }

    public partial class WireProtocolBuilder
    {
        /// <summary>
        /// The participant id, the RTPS identifiers, the port settings, the id kind and both CRC
        /// flags are all read from data, in the same way as the other builders in this file.
        /// </summary>
        public WireProtocolBuilder(WireProtocol data)
        {
            ParticipantId = data.ParticipantId;
            RtpsHostId = data.RtpsHostId;
            RtpsAppId = data.RtpsAppId;
            RtpsInstanceId = data.RtpsInstanceId;
            RtpsWellKnownPorts = data.RtpsWellKnownPorts;
            RtpsReservedPortMask = data.RtpsReservedPortMask;
            RtpsAutoIdKind = data.RtpsAutoIdKind;
            ComputeCrc = data.ComputeCrc;
            CheckCrc = data.CheckCrc;
        }

        public WireProtocol Build() => new WireProtocol(this);
    }
}
