/*
 * Supplies type support for a set of data types so the Renlarex DDS layer can work with them. Each
 * class derives from TypeSupport<T> for one data type. Its constructor hands the base class a new
 * plugin object from DDSMonitoring.Implementation and a Lazy that builds a DynamicType through the
 * same plugin class's static CreateDynamicType(true). Each class also has a static Instance that
 * the service environment's internal TypeSupportFactory creates, selected only by the pair of type
 * arguments. The classes share no state with one another except the ServiceEnvironment.Instance
 * they each read when their own static initialization runs.
 */
namespace DDSMonitoring
{
    /// <summary>
    /// The data type appears twice in each class, here as the base class argument and again as the
    /// second type argument at Instance. Both must name the same type so the factory is asked for a
    /// support that matches its own base class.
    /// </summary>
    public class DomainParticipantFactoryQosSupport : Renlarex.Dds.Topics.TypeSupport<DomainParticipantFactoryQos>
    {
        /// <summary>
        /// The constructor body is empty, so all setup happens through the two base arguments. Each
        /// construction makes a new plugin object, so two instances of this class never share one
        /// plugin object.
        /// </summary>
        public DomainParticipantFactoryQosSupport() : base(
            new DDSMonitoring.Implementation.DomainParticipantFactoryQosPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DomainParticipantFactoryQosPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// A getter-only auto-property initializer runs once per class, during static
        /// initialization before Instance is first read. If the factory call throws, the runtime
        /// reports a TypeInitializationException, and every later use of this class's static
        /// members fails the same way.
        /// </summary>
        public static DomainParticipantFactoryQosSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantFactoryQosSupport, DomainParticipantFactoryQos>();
    }
    /// <summary>
    /// New data types follow this pattern. When copying a class, rename the support class, the data
    /// type and the plugin class in all of their places together.
    /// </summary>
    public class RtpsWellKnownPorts_tSupport : Renlarex.Dds.Topics.TypeSupport<RtpsWellKnownPorts_t>
    {
        /// <summary>
        /// The lambda calls the plugin class's static method and does not use the plugin object
        /// passed as the first argument. Keeping both on the same plugin class is what ties the
        /// serializer and the dynamic type to one data type.
        /// </summary>
        public RtpsWellKnownPorts_tSupport() : base(
            new DDSMonitoring.Implementation.RtpsWellKnownPorts_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.RtpsWellKnownPorts_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Instance has no setter, so callers can't swap it out. Code that needs a separate support
        /// object can still call the public constructor directly.
        /// </summary>
        public static RtpsWellKnownPorts_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RtpsWellKnownPorts_tSupport, RtpsWellKnownPorts_t>();
    }
    public class ProductVersion_tSupport : Renlarex.Dds.Topics.TypeSupport<ProductVersion_t>
    {
        /// <summary>
        /// The Lazy is built with a value factory and the default thread-safety mode. If threads
        /// race on Value, the factory runs at most once. If it throws, the exception is cached and
        /// rethrown on each later read of Value.
        /// </summary>
        public ProductVersion_tSupport() : base(
            new DDSMonitoring.Implementation.ProductVersion_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ProductVersion_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Reading ProductVersion_tSupport.Instance starts static initialization for this class
        /// alone. The other Instance properties in this namespace are created only when their own
        /// classes are first used.
        /// </summary>
        public static ProductVersion_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ProductVersion_tSupport, ProductVersion_t>();
    }
    public class ProtocolVersion_tSupport : Renlarex.Dds.Topics.TypeSupport<ProtocolVersion_t>
    {
        /// <summary>
        /// The argument to CreateDynamicType is the literal true in every class here. Changing it
        /// in one class affects only the dynamic type of that one data type.
        /// </summary>
        public ProtocolVersion_tSupport() : base(
            new DDSMonitoring.Implementation.ProtocolVersion_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ProtocolVersion_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The factory call takes no value arguments, so the two type arguments alone decide which
        /// support object it returns.
        /// </summary>
        public static ProtocolVersion_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ProtocolVersion_tSupport, ProtocolVersion_t>();
    }
    /// <summary>
    /// Like the others, EncapsulationId_tSupport is public and not sealed. Instance is still typed
    /// to this exact class, so callers get members of TypeSupport&lt;EncapsulationId_t&gt; without
    /// casts.
    /// </summary>
    public class EncapsulationId_tSupport : Renlarex.Dds.Topics.TypeSupport<EncapsulationId_t>
    {
        public EncapsulationId_tSupport() : base(
            new DDSMonitoring.Implementation.EncapsulationId_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.EncapsulationId_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The initializer reads ServiceEnvironment.Instance.Internal, so the service environment
        /// must be usable by the time this class is first touched. Otherwise the failure surfaces
        /// as a type initialization error.
        /// </summary>
        public static EncapsulationId_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EncapsulationId_tSupport, EncapsulationId_t>();
    }
    public class Locator_tSupport : Renlarex.Dds.Topics.TypeSupport<Locator_t>
    {
        /// <summary>
        /// A support object made with new bypasses Instance. It gets its own plugin object and its
        /// own Lazy, so its dynamic type is built again and separately from the one held by
        /// Instance.
        /// </summary>
        public Locator_tSupport() : base(
            new DDSMonitoring.Implementation.Locator_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.Locator_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Locator_tSupport.Instance is fixed for the rest of the process once it has been created.
        /// A failed attempt is not retried, because static initialization does not run twice.
        /// </summary>
        public static Locator_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Locator_tSupport, Locator_t>();
    }
    public class RtpsReservedPortKindMaskSupport : Renlarex.Dds.Topics.TypeSupport<RtpsReservedPortKindMask>
    {
        /// <summary>
        /// All names are fully qualified, so the file needs no using directives. Renaming a plugin
        /// class in DDSMonitoring.Implementation means updating both places it appears in each
        /// class.
        /// </summary>
        public RtpsReservedPortKindMaskSupport() : base(
            new DDSMonitoring.Implementation.RtpsReservedPortKindMaskPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.RtpsReservedPortKindMaskPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The property type and the first type argument are the same class. Changing one without
        /// the other either fails to compile or hands back a support of a different type.
        /// </summary>
        public static RtpsReservedPortKindMaskSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RtpsReservedPortKindMaskSupport, RtpsReservedPortKindMask>();
    }
    public class WireProtocolQosPolicyAutoKindSupport : Renlarex.Dds.Topics.TypeSupport<WireProtocolQosPolicyAutoKind>
    {
        /// <summary>
        /// The lambda captures no local or instance state, only a static call with a constant.
        /// Holding it inside the Lazy keeps no other object alive.
        /// </summary>
        public WireProtocolQosPolicyAutoKindSupport() : base(
            new DDSMonitoring.Implementation.WireProtocolQosPolicyAutoKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.WireProtocolQosPolicyAutoKindPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// As elsewhere, the second type argument must be the same type as the TypeSupport base
        /// argument on the class declaration.
        /// </summary>
        public static WireProtocolQosPolicyAutoKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WireProtocolQosPolicyAutoKindSupport, WireProtocolQosPolicyAutoKind>();
    }
    public class WireProtocolQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<WireProtocolQosPolicy>
    {
        /// <summary>
        /// The base class receives the plugin before the Lazy. The order is fixed by the positions
        /// of the base constructor's parameters, so swapping the two arguments will not compile.
        /// </summary>
        public WireProtocolQosPolicySupport() : base(
            new DDSMonitoring.Implementation.WireProtocolQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.WireProtocolQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The factory runs during static initialization, so its cost falls on the first code that
        /// touches WireProtocolQosPolicySupport, not on program start.
        /// </summary>
        public static WireProtocolQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WireProtocolQosPolicySupport, WireProtocolQosPolicy>();
    }
    public class TransportBuiltinKindMaskSupport : Renlarex.Dds.Topics.TypeSupport<TransportBuiltinKindMask>
    {
        /// <summary>
        /// Building the DynamicType is deferred. CreateDynamicType runs only when the Lazy's Value
        /// is first read, whenever the base class or its callers do that.
        /// </summary>
        public TransportBuiltinKindMaskSupport() : base(
            new DDSMonitoring.Implementation.TransportBuiltinKindMaskPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.TransportBuiltinKindMaskPlugin.CreateDynamicType(true)))
        {
        }

        public static TransportBuiltinKindMaskSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportBuiltinKindMaskSupport, TransportBuiltinKindMask>();
    }
    /// <summary>
    /// TransportBuiltinQosPolicySupport has the same three parts as every other class here: base
    /// type, constructor and Instance. It needs no members of its own beyond them.
    /// </summary>
    public class TransportBuiltinQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<TransportBuiltinQosPolicy>
    {
        public TransportBuiltinQosPolicySupport() : base(
            new DDSMonitoring.Implementation.TransportBuiltinQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.TransportBuiltinQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Instance is created by the factory, not by a new expression in this file. Code that
        /// needs the shared object should read this property rather than constructing one.
        /// </summary>
        public static TransportBuiltinQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportBuiltinQosPolicySupport, TransportBuiltinQosPolicy>();
    }
    public class TransportUnicastSettings_tSupport : Renlarex.Dds.Topics.TypeSupport<TransportUnicastSettings_t>
    {
        /// <summary>
        /// The Lazy wraps a static method of the plugin class, not of the support class. Changes to
        /// how the dynamic type is built therefore belong in TransportUnicastSettings_tPlugin.
        /// </summary>
        public TransportUnicastSettings_tSupport() : base(
            new DDSMonitoring.Implementation.TransportUnicastSettings_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.TransportUnicastSettings_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// If the factory returns null, Instance stays null for good, because nothing in this class
        /// checks or reassigns it.
        /// </summary>
        public static TransportUnicastSettings_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportUnicastSettings_tSupport, TransportUnicastSettings_t>();
    }
    public class TransportUnicastQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<TransportUnicastQosPolicy>
    {
        /// <summary>
        /// A new plugin object is made on every construction, so any state kept inside a plugin
        /// belongs to one support object, not to the data type as a whole.
        /// </summary>
        public TransportUnicastQosPolicySupport() : base(
            new DDSMonitoring.Implementation.TransportUnicastQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.TransportUnicastQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static TransportUnicastQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportUnicastQosPolicySupport, TransportUnicastQosPolicy>();
    }
    /// <summary>
    /// DiscoveryQosPolicySupport stands alone. Nothing in this file makes its initialization depend
    /// on any other support class being ready first.
    /// </summary>
    public class DiscoveryQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<DiscoveryQosPolicy>
    {
        public DiscoveryQosPolicySupport() : base(
            new DDSMonitoring.Implementation.DiscoveryQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DiscoveryQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Static initialization of this class happens once per process. Later reads of Instance
        /// just return the stored reference without calling the factory again.
        /// </summary>
        public static DiscoveryQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscoveryQosPolicySupport, DiscoveryQosPolicy>();
    }
    public class AllocationSettings_tSupport : Renlarex.Dds.Topics.TypeSupport<AllocationSettings_t>
    {
        /// <summary>
        /// An exception thrown by CreateDynamicType here shows up on a read of the Lazy's Value,
        /// not inside this constructor, because the lambda has not run yet when the constructor
        /// returns.
        /// </summary>
        public AllocationSettings_tSupport() : base(
            new DDSMonitoring.Implementation.AllocationSettings_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.AllocationSettings_tPlugin.CreateDynamicType(true)))
        {
        }

        public static AllocationSettings_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AllocationSettings_tSupport, AllocationSettings_t>();
    }
    /// <summary>
    /// The long support class name must match its data type name with Support appended, like every
    /// class here. The generic arguments are what actually bind them, though, not the name.
    /// </summary>
    public class DomainParticipantResourceLimitsIgnoredEntityReplacementKindSupport : Renlarex.Dds.Topics.TypeSupport<DomainParticipantResourceLimitsIgnoredEntityReplacementKind>
    {
        public DomainParticipantResourceLimitsIgnoredEntityReplacementKindSupport() : base(
            new DDSMonitoring.Implementation.DomainParticipantResourceLimitsIgnoredEntityReplacementKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DomainParticipantResourceLimitsIgnoredEntityReplacementKindPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// This line is the only place that creates the shared support object for
        /// DomainParticipantResourceLimitsIgnoredEntityReplacementKind.
        /// </summary>
        public static DomainParticipantResourceLimitsIgnoredEntityReplacementKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantResourceLimitsIgnoredEntityReplacementKindSupport, DomainParticipantResourceLimitsIgnoredEntityReplacementKind>();
    }
    public class DomainParticipantResourceLimitsQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<DomainParticipantResourceLimitsQosPolicy>
    {
        /// <summary>
        /// The plugin is the first argument and the lazily built DynamicType is the second. This is
        /// the same order used by every support class in the namespace.
        /// </summary>
        public DomainParticipantResourceLimitsQosPolicySupport() : base(
            new DDSMonitoring.Implementation.DomainParticipantResourceLimitsQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DomainParticipantResourceLimitsQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static DomainParticipantResourceLimitsQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantResourceLimitsQosPolicySupport, DomainParticipantResourceLimitsQosPolicy>();
    }
    /// <summary>
    /// ThreadSettingsKindMaskSupport, ThreadSettingsKindSupport and
    /// ThreadSettingsCpuRotationKindSupport are separate classes. Each has its own plugin, its own
    /// Lazy and its own Instance.
    /// </summary>
    public class ThreadSettingsKindMaskSupport : Renlarex.Dds.Topics.TypeSupport<ThreadSettingsKindMask>
    {
        public ThreadSettingsKindMaskSupport() : base(
            new DDSMonitoring.Implementation.ThreadSettingsKindMaskPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ThreadSettingsKindMaskPlugin.CreateDynamicType(true)))
        {
        }

        public static ThreadSettingsKindMaskSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ThreadSettingsKindMaskSupport, ThreadSettingsKindMask>();
    }
    /// <summary>
    /// The class is public, so both the static Instance and direct construction through the public
    /// constructor are open to callers outside this assembly.
    /// </summary>
    public class ThreadSettingsKindSupport : Renlarex.Dds.Topics.TypeSupport<ThreadSettingsKind>
    {
        public ThreadSettingsKindSupport() : base(
            new DDSMonitoring.Implementation.ThreadSettingsKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ThreadSettingsKindPlugin.CreateDynamicType(true)))
        {
        }

        public static ThreadSettingsKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ThreadSettingsKindSupport, ThreadSettingsKind>();
    }
    public class ThreadSettingsCpuRotationKindSupport : Renlarex.Dds.Topics.TypeSupport<ThreadSettingsCpuRotationKind>
    {
        public ThreadSettingsCpuRotationKindSupport() : base(
            new DDSMonitoring.Implementation.ThreadSettingsCpuRotationKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ThreadSettingsCpuRotationKindPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Touching any static member of ThreadSettingsCpuRotationKindSupport, including Instance,
        /// can trigger the factory call on this line.
        /// </summary>
        public static ThreadSettingsCpuRotationKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ThreadSettingsCpuRotationKindSupport, ThreadSettingsCpuRotationKind>();
    }
    public class ThreadSettings_tSupport : Renlarex.Dds.Topics.TypeSupport<ThreadSettings_t>
    {
        /// <summary>
        /// Constructing ThreadSettings_tSupport directly does not run CreateDynamicType. Only the
        /// Lazy is created until something reads its Value.
        /// </summary>
        public ThreadSettings_tSupport() : base(
            new DDSMonitoring.Implementation.ThreadSettings_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ThreadSettings_tPlugin.CreateDynamicType(true)))
        {
        }

        public static ThreadSettings_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ThreadSettings_tSupport, ThreadSettings_t>();
    }
    public class EventQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<EventQosPolicy>
    {
        public EventQosPolicySupport() : base(
            new DDSMonitoring.Implementation.EventQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.EventQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// Because Instance is set once and never changed, each caller that reads it gets the same
        /// reference to EventQosPolicySupport.
        /// </summary>
        public static EventQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EventQosPolicySupport, EventQosPolicy>();
    }
    public class ReceiverPoolQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<ReceiverPoolQosPolicy>
    {
        /// <summary>
        /// If the plugin constructor throws, construction of ReceiverPoolQosPolicySupport fails
        /// before the base class runs, and no Lazy is created.
        /// </summary>
        public ReceiverPoolQosPolicySupport() : base(
            new DDSMonitoring.Implementation.ReceiverPoolQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ReceiverPoolQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static ReceiverPoolQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReceiverPoolQosPolicySupport, ReceiverPoolQosPolicy>();
    }
    /// <summary>
    /// DatabaseQosPolicySupport adds no overrides, so all behaviour beyond the plugin and the
    /// dynamic type comes from TypeSupport&lt;DatabaseQosPolicy&gt;.
    /// </summary>
    public class DatabaseQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<DatabaseQosPolicy>
    {
        public DatabaseQosPolicySupport() : base(
            new DDSMonitoring.Implementation.DatabaseQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DatabaseQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static DatabaseQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DatabaseQosPolicySupport, DatabaseQosPolicy>();
    }
    public class RemoteParticipantPurgeKindSupport : Renlarex.Dds.Topics.TypeSupport<RemoteParticipantPurgeKind>
    {
        public RemoteParticipantPurgeKindSupport() : base(
            new DDSMonitoring.Implementation.RemoteParticipantPurgeKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.RemoteParticipantPurgeKindPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The type arguments here must stay in the order support class first, data type second,
        /// matching the other Instance initializers.
        /// </summary>
        public static RemoteParticipantPurgeKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RemoteParticipantPurgeKindSupport, RemoteParticipantPurgeKind>();
    }
    public class BuiltinTopicReaderResourceLimits_tSupport : Renlarex.Dds.Topics.TypeSupport<BuiltinTopicReaderResourceLimits_t>
    {
        /// <summary>
        /// The Lazy holds only a delegate until first use, so constructing this support class costs
        /// a plugin allocation and a Lazy allocation.
        /// </summary>
        public BuiltinTopicReaderResourceLimits_tSupport() : base(
            new DDSMonitoring.Implementation.BuiltinTopicReaderResourceLimits_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.BuiltinTopicReaderResourceLimits_tPlugin.CreateDynamicType(true)))
        {
        }

        public static BuiltinTopicReaderResourceLimits_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BuiltinTopicReaderResourceLimits_tSupport, BuiltinTopicReaderResourceLimits_t>();
    }
    /// <summary>
    /// RtpsReliableReaderProtocol_tSupport and RtpsReliableWriterProtocol_tSupport are independent.
    /// Changing the plugin or data type of one has no effect on the other.
    /// </summary>
    public class RtpsReliableReaderProtocol_tSupport : Renlarex.Dds.Topics.TypeSupport<RtpsReliableReaderProtocol_t>
    {
        public RtpsReliableReaderProtocol_tSupport() : base(
            new DDSMonitoring.Implementation.RtpsReliableReaderProtocol_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.RtpsReliableReaderProtocol_tPlugin.CreateDynamicType(true)))
        {
        }

        public static RtpsReliableReaderProtocol_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RtpsReliableReaderProtocol_tSupport, RtpsReliableReaderProtocol_t>();
    }
    public class RtpsReliableWriterProtocol_tSupport : Renlarex.Dds.Topics.TypeSupport<RtpsReliableWriterProtocol_t>
    {
        public RtpsReliableWriterProtocol_tSupport() : base(
            new DDSMonitoring.Implementation.RtpsReliableWriterProtocol_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.RtpsReliableWriterProtocol_tPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// A failure in this initializer affects only RtpsReliableWriterProtocol_tSupport. The
        /// other classes' Instance properties keep working, because their static initializers are
        /// separate.
        /// </summary>
        public static RtpsReliableWriterProtocol_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RtpsReliableWriterProtocol_tSupport, RtpsReliableWriterProtocol_t>();
    }
    public class DiscoveryConfigBuiltinPluginKindMaskSupport : Renlarex.Dds.Topics.TypeSupport<DiscoveryConfigBuiltinPluginKindMask>
    {
        /// <summary>
        /// The argument true is passed inside the lambda at the moment it runs, not when this
        /// constructor runs.
        /// </summary>
        public DiscoveryConfigBuiltinPluginKindMaskSupport() : base(
            new DDSMonitoring.Implementation.DiscoveryConfigBuiltinPluginKindMaskPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DiscoveryConfigBuiltinPluginKindMaskPlugin.CreateDynamicType(true)))
        {
        }

        public static DiscoveryConfigBuiltinPluginKindMaskSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscoveryConfigBuiltinPluginKindMaskSupport, DiscoveryConfigBuiltinPluginKindMask>();
    }
    /// <summary>
    /// The long name is carried consistently through the base type, the plugin class and both type
    /// arguments. All of these must be changed together if the data type is renamed.
    /// </summary>
    public class DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport : Renlarex.Dds.Topics.TypeSupport<DiscoveryBuiltinReaderFragmentationResourceLimits_t>
    {
        public DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport() : base(
            new DDSMonitoring.Implementation.DiscoveryBuiltinReaderFragmentationResourceLimits_tPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DiscoveryBuiltinReaderFragmentationResourceLimits_tPlugin.CreateDynamicType(true)))
        {
        }

        public static DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport, DiscoveryBuiltinReaderFragmentationResourceLimits_t>();
    }
    /// <summary>
    /// PublishModeQosPolicyKindSupport and PublishModeQosPolicySupport each have their own
    /// Instance. Reading one does not initialize the other.
    /// </summary>
    public class PublishModeQosPolicyKindSupport : Renlarex.Dds.Topics.TypeSupport<PublishModeQosPolicyKind>
    {
        public PublishModeQosPolicyKindSupport() : base(
            new DDSMonitoring.Implementation.PublishModeQosPolicyKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.PublishModeQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }

        public static PublishModeQosPolicyKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublishModeQosPolicyKindSupport, PublishModeQosPolicyKind>();
    }
    public class PublishModeQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<PublishModeQosPolicy>
    {
        /// <summary>
        /// The plugin object is created before the base constructor runs, because arguments to a
        /// base call are evaluated first.
        /// </summary>
        public PublishModeQosPolicySupport() : base(
            new DDSMonitoring.Implementation.PublishModeQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.PublishModeQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static PublishModeQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublishModeQosPolicySupport, PublishModeQosPolicy>();
    }
    /// <summary>
    /// As with the other classes, the only public members this class adds are its constructor and
    /// Instance.
    /// </summary>
    public class DiscoveryPluginPromiscuityKindSupport : Renlarex.Dds.Topics.TypeSupport<DiscoveryPluginPromiscuityKind>
    {
        public DiscoveryPluginPromiscuityKindSupport() : base(
            new DDSMonitoring.Implementation.DiscoveryPluginPromiscuityKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DiscoveryPluginPromiscuityKindPlugin.CreateDynamicType(true)))
        {
        }

        public static DiscoveryPluginPromiscuityKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscoveryPluginPromiscuityKindSupport, DiscoveryPluginPromiscuityKind>();
    }
    public class ThreadBlockingKindSupport : Renlarex.Dds.Topics.TypeSupport<ThreadBlockingKind>
    {
        /// <summary>
        /// The lambda is stored, not run, so no dynamic type for ThreadBlockingKind exists until
        /// the Lazy's Value is read.
        /// </summary>
        public ThreadBlockingKindSupport() : base(
            new DDSMonitoring.Implementation.ThreadBlockingKindPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.ThreadBlockingKindPlugin.CreateDynamicType(true)))
        {
        }

        public static ThreadBlockingKindSupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ThreadBlockingKindSupport, ThreadBlockingKind>();
    }
    /// <summary>
    /// AsynchronousPublisherQosPolicySupport follows the same three-part layout, with no extra
    /// fields and no static constructor.
    /// </summary>
    public class AsynchronousPublisherQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<AsynchronousPublisherQosPolicy>
    {
        public AsynchronousPublisherQosPolicySupport() : base(
            new DDSMonitoring.Implementation.AsynchronousPublisherQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.AsynchronousPublisherQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        public static AsynchronousPublisherQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AsynchronousPublisherQosPolicySupport, AsynchronousPublisherQosPolicy>();
    }
    public class DiscoveryConfigQosPolicySupport : Renlarex.Dds.Topics.TypeSupport<DiscoveryConfigQosPolicy>
    {
        /// <summary>
        /// DiscoveryConfigQosPolicySupport gets its plugin and dynamic type the same way as every
        /// class above it.
        /// </summary>
        public DiscoveryConfigQosPolicySupport() : base(
            new DDSMonitoring.Implementation.DiscoveryConfigQosPolicyPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(() => DDSMonitoring.Implementation.DiscoveryConfigQosPolicyPlugin.CreateDynamicType(true)))
        {
        }

        /// <summary>
        /// The last Instance property, like all the others, is created on first use of its class
        /// and cached for the rest of the process.
        /// </summary>
        public static DiscoveryConfigQosPolicySupport Instance { get; } = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscoveryConfigQosPolicySupport, DiscoveryConfigQosPolicy>();
    }
}
