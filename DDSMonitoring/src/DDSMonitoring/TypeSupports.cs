// Generated type supports of the DDS monitoring data types: each gives the shared instance
// that registers the type and builds its dynamic type through the type plugin.
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring
{
    /// <summary>
    /// The classes below follow the alphabetical order of their data types and share one shape;
    /// AvailabilityQosPolicy is paired with AvailabilityQosPolicyPlugin, which supplies both the
    /// plugin instance and the dynamic type.
    /// </summary>
    public class AvailabilityQosPolicySupport : TypeSupport<AvailabilityQosPolicy>
    {
        /// <summary>
        /// A static initializer runs once per process, on first touch of the class, so the factory
        /// is called a single time; if it throws, every later use of the class fails with
        /// TypeInitializationException.
        /// </summary>
        public static AvailabilityQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AvailabilityQosPolicySupport, AvailabilityQosPolicy>();

        /// <summary>
        /// The plugin is built at once, but CreateDynamicType(true) waits until the Lazy value is
        /// first read, and Lazy's default mode runs it at most once even across threads.
        /// </summary>
        public AvailabilityQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.AvailabilityQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.AvailabilityQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// CompressionIdMask is the managed side of CompressionIdMaskUnmanaged, whose single uint is
    /// copied unchanged in both directions.
    /// </summary>
    public class CompressionIdMaskSupport : TypeSupport<CompressionIdMask>
    {
        public static CompressionIdMaskSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CompressionIdMaskSupport, CompressionIdMask>();

        /// <summary>
        /// global:: roots the plugin name at the top namespace, so a member or nested type named
        /// DDSMonitoring cannot capture the lookup.
        /// </summary>
        public CompressionIdMaskSupport()
            : base(new global::DDSMonitoring.Implementation.CompressionIdMaskPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.CompressionIdMaskPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// CompressionSettings_t keeps its _t suffix in every name below: base type argument, both
    /// plugin references and both factory arguments must name the same type.
    /// </summary>
    public class CompressionSettings_tSupport : TypeSupport<CompressionSettings_t>
    {
        /// <summary>
        /// The first type argument must be this class for the assignment to compile; the second
        /// must be its data type.
        /// </summary>
        public static CompressionSettings_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CompressionSettings_tSupport, CompressionSettings_t>();

        public CompressionSettings_tSupport()
            : base(new global::DDSMonitoring.Implementation.CompressionSettings_tPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.CompressionSettings_tPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DataReaderCacheStatus: this class and its static Instance are initialized independently of
    /// every other class here, and touching one never initializes another.
    /// </summary>
    public class DataReaderCacheStatusSupport : TypeSupport<DataReaderCacheStatus>
    {
        public static DataReaderCacheStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderCacheStatusSupport, DataReaderCacheStatus>();

        public DataReaderCacheStatusSupport()
            : base(new global::DDSMonitoring.Implementation.DataReaderCacheStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DataReaderCacheStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DataReaderProtocolStatus pairs with DataReaderProtocolStatusPlugin; its dynamic type is
    /// built lazily and apart from DataReaderCacheStatus's.
    /// </summary>
    public class DataReaderProtocolStatusSupport : TypeSupport<DataReaderProtocolStatus>
    {
        public static DataReaderProtocolStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderProtocolStatusSupport, DataReaderProtocolStatus>();

        public DataReaderProtocolStatusSupport()
            : base(new global::DDSMonitoring.Implementation.DataReaderProtocolStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DataReaderProtocolStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DataRepresentationQosPolicy pairs with DataRepresentationQosPolicyPlugin; Instance is typed
    /// as this class, so callers reach it without casting.
    /// </summary>
    public class DataRepresentationQosPolicySupport : TypeSupport<DataRepresentationQosPolicy>
    {
        public static DataRepresentationQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataRepresentationQosPolicySupport, DataRepresentationQosPolicy>();

        public DataRepresentationQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.DataRepresentationQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DataRepresentationQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DataWriterCacheStatus and DataReaderCacheStatus have separate supports that share no plugin
    /// and no Lazy dynamic type.
    /// </summary>
    public class DataWriterCacheStatusSupport : TypeSupport<DataWriterCacheStatus>
    {
        public static DataWriterCacheStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterCacheStatusSupport, DataWriterCacheStatus>();

        public DataWriterCacheStatusSupport()
            : base(new global::DDSMonitoring.Implementation.DataWriterCacheStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DataWriterCacheStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DataWriterProtocolStatus: the constructor body is empty, so everything the support needs is
    /// passed to the base constructor.
    /// </summary>
    public class DataWriterProtocolStatusSupport : TypeSupport<DataWriterProtocolStatus>
    {
        public static DataWriterProtocolStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterProtocolStatusSupport, DataWriterProtocolStatus>();

        public DataWriterProtocolStatusSupport()
            : base(new global::DDSMonitoring.Implementation.DataWriterProtocolStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DataWriterProtocolStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DeadlineQosPolicy: Instance has no setter, so nothing outside type initialization can
    /// replace the object it returns.
    /// </summary>
    public class DeadlineQosPolicySupport : TypeSupport<DeadlineQosPolicy>
    {
        public static DeadlineQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DeadlineQosPolicySupport, DeadlineQosPolicy>();

        public DeadlineQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.DeadlineQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DeadlineQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DestinationOrderQosPolicy pairs with DestinationOrderQosPolicyPlugin; its Kind and ScopeKind
    /// types follow with supports of their own.
    /// </summary>
    public class DestinationOrderQosPolicySupport : TypeSupport<DestinationOrderQosPolicy>
    {
        public static DestinationOrderQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DestinationOrderQosPolicySupport, DestinationOrderQosPolicy>();

        public DestinationOrderQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.DestinationOrderQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DestinationOrderQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DestinationOrderQosPolicyKind gets a separate support, so its dynamic type can be built and
    /// used without DestinationOrderQosPolicy's.
    /// </summary>
    public class DestinationOrderQosPolicyKindSupport : TypeSupport<DestinationOrderQosPolicyKind>
    {
        public static DestinationOrderQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DestinationOrderQosPolicyKindSupport, DestinationOrderQosPolicyKind>();

        public DestinationOrderQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.DestinationOrderQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DestinationOrderQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DestinationOrderQosPolicyScopeKind: as with the other Kind types, a separate plugin and
    /// dynamic type.
    /// </summary>
    public class DestinationOrderQosPolicyScopeKindSupport : TypeSupport<DestinationOrderQosPolicyScopeKind>
    {
        public static DestinationOrderQosPolicyScopeKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DestinationOrderQosPolicyScopeKindSupport, DestinationOrderQosPolicyScopeKind>();

        public DestinationOrderQosPolicyScopeKindSupport()
            : base(new global::DDSMonitoring.Implementation.DestinationOrderQosPolicyScopeKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DestinationOrderQosPolicyScopeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DurabilityQosPolicy: the public constructor lets further supports be created beside
    /// Instance, and each such object gets its own plugin and its own Lazy, shared with nothing.
    /// </summary>
    public class DurabilityQosPolicySupport : TypeSupport<DurabilityQosPolicy>
    {
        public static DurabilityQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DurabilityQosPolicySupport, DurabilityQosPolicy>();

        public DurabilityQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.DurabilityQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DurabilityQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DurabilityQosPolicyKind pairs with DurabilityQosPolicyKindPlugin and passes the same true to
    /// CreateDynamicType as every other class here.
    /// </summary>
    public class DurabilityQosPolicyKindSupport : TypeSupport<DurabilityQosPolicyKind>
    {
        public static DurabilityQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DurabilityQosPolicyKindSupport, DurabilityQosPolicyKind>();

        public DurabilityQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.DurabilityQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DurabilityQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// DurabilityServiceQosPolicy pairs with DurabilityServiceQosPolicyPlugin; the plugin object is
    /// made per support object, while CreateDynamicType is static and does not use it.
    /// </summary>
    public class DurabilityServiceQosPolicySupport : TypeSupport<DurabilityServiceQosPolicy>
    {
        public static DurabilityServiceQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DurabilityServiceQosPolicySupport, DurabilityServiceQosPolicy>();

        public DurabilityServiceQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.DurabilityServiceQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.DurabilityServiceQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// EndpointGroup_t: the lambda captures nothing, so building the dynamic type does not depend
    /// on this support's state.
    /// </summary>
    public class EndpointGroup_tSupport : TypeSupport<EndpointGroup_t>
    {
        public static EndpointGroup_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EndpointGroup_tSupport, EndpointGroup_t>();

        public EndpointGroup_tSupport()
            : base(new global::DDSMonitoring.Implementation.EndpointGroup_tPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.EndpointGroup_tPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// EntityFactoryQosPolicy pairs with EntityFactoryQosPolicyPlugin; the first read of Instance
    /// needs ServiceEnvironment.Instance and its type support factory to be reachable.
    /// </summary>
    public class EntityFactoryQosPolicySupport : TypeSupport<EntityFactoryQosPolicy>
    {
        public static EntityFactoryQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EntityFactoryQosPolicySupport, EntityFactoryQosPolicy>();

        public EntityFactoryQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.EntityFactoryQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.EntityFactoryQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// GroupDataQosPolicy: if CreateDynamicType throws, Lazy's default mode keeps the exception and
    /// throws it again on every later read.
    /// </summary>
    public class GroupDataQosPolicySupport : TypeSupport<GroupDataQosPolicy>
    {
        public static GroupDataQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<GroupDataQosPolicySupport, GroupDataQosPolicy>();

        public GroupDataQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.GroupDataQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.GroupDataQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// HistoryQosPolicy pairs with HistoryQosPolicyPlugin; its Kind type directly follows with a
    /// separate support.
    /// </summary>
    public class HistoryQosPolicySupport : TypeSupport<HistoryQosPolicy>
    {
        public static HistoryQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<HistoryQosPolicySupport, HistoryQosPolicy>();

        public HistoryQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.HistoryQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.HistoryQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// HistoryQosPolicyKind has its own support and Lazy, so reading this dynamic type never
    /// touches HistoryQosPolicySupport's Lazy.
    /// </summary>
    public class HistoryQosPolicyKindSupport : TypeSupport<HistoryQosPolicyKind>
    {
        public static HistoryQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<HistoryQosPolicyKindSupport, HistoryQosPolicyKind>();

        public HistoryQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.HistoryQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.HistoryQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// InconsistentTopicStatus pairs with InconsistentTopicStatusPlugin; the runtime runs the
    /// Instance initializer under a lock, so concurrent first reads still see one object.
    /// </summary>
    public class InconsistentTopicStatusSupport : TypeSupport<InconsistentTopicStatus>
    {
        public static InconsistentTopicStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<InconsistentTopicStatusSupport, InconsistentTopicStatus>();

        public InconsistentTopicStatusSupport()
            : base(new global::DDSMonitoring.Implementation.InconsistentTopicStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.InconsistentTopicStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// InstanceStateKind is the managed side of InstanceStateKindUnmanaged, a single uint copied
    /// unchanged.
    /// </summary>
    public class InstanceStateKindSupport : TypeSupport<InstanceStateKind>
    {
        public static InstanceStateKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<InstanceStateKindSupport, InstanceStateKind>();

        public InstanceStateKindSupport()
            : base(new global::DDSMonitoring.Implementation.InstanceStateKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.InstanceStateKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// InstanceStateMask likewise maps to the single uint of InstanceStateMaskUnmanaged.
    /// </summary>
    public class InstanceStateMaskSupport : TypeSupport<InstanceStateMask>
    {
        public static InstanceStateMaskSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<InstanceStateMaskSupport, InstanceStateMask>();

        public InstanceStateMaskSupport()
            : base(new global::DDSMonitoring.Implementation.InstanceStateMaskPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.InstanceStateMaskPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LatencyBudgetQosPolicy: adding a type means copying a block and renaming the class, the base
    /// type argument, both plugin references and both factory arguments.
    /// </summary>
    public class LatencyBudgetQosPolicySupport : TypeSupport<LatencyBudgetQosPolicy>
    {
        public static LatencyBudgetQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LatencyBudgetQosPolicySupport, LatencyBudgetQosPolicy>();

        public LatencyBudgetQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.LatencyBudgetQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LatencyBudgetQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LifespanQosPolicy pairs with LifespanQosPolicyPlugin; until something touches this class,
    /// neither the factory call nor the plugin runs for it.
    /// </summary>
    public class LifespanQosPolicySupport : TypeSupport<LifespanQosPolicy>
    {
        public static LifespanQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LifespanQosPolicySupport, LifespanQosPolicy>();

        public LifespanQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.LifespanQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LifespanQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LivelinessChangedStatus: each support object creates its plugin immediately, even if its
    /// dynamic type is never read.
    /// </summary>
    public class LivelinessChangedStatusSupport : TypeSupport<LivelinessChangedStatus>
    {
        public static LivelinessChangedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessChangedStatusSupport, LivelinessChangedStatus>();

        public LivelinessChangedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.LivelinessChangedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LivelinessChangedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LivelinessLostStatus pairs with LivelinessLostStatusPlugin; alphabetical order places the
    /// two Liveliness statuses before the policy and its kind.
    /// </summary>
    public class LivelinessLostStatusSupport : TypeSupport<LivelinessLostStatus>
    {
        public static LivelinessLostStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessLostStatusSupport, LivelinessLostStatus>();

        public LivelinessLostStatusSupport()
            : base(new global::DDSMonitoring.Implementation.LivelinessLostStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LivelinessLostStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LivelinessQosPolicy: support, plugin and dynamic type are separate from those of
    /// LivelinessQosPolicyKind, which follows.
    /// </summary>
    public class LivelinessQosPolicySupport : TypeSupport<LivelinessQosPolicy>
    {
        public static LivelinessQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessQosPolicySupport, LivelinessQosPolicy>();

        public LivelinessQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.LivelinessQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LivelinessQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// LivelinessQosPolicyKind pairs with LivelinessQosPolicyKindPlugin and is initialized on its
    /// own first use.
    /// </summary>
    public class LivelinessQosPolicyKindSupport : TypeSupport<LivelinessQosPolicyKind>
    {
        public static LivelinessQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessQosPolicyKindSupport, LivelinessQosPolicyKind>();

        public LivelinessQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.LivelinessQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.LivelinessQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// OfferedDeadlineMissedStatus: constructing a support makes the plugin and an unevaluated
    /// Lazy; the dynamic type comes later, on demand.
    /// </summary>
    public class OfferedDeadlineMissedStatusSupport : TypeSupport<OfferedDeadlineMissedStatus>
    {
        public static OfferedDeadlineMissedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OfferedDeadlineMissedStatusSupport, OfferedDeadlineMissedStatus>();

        public OfferedDeadlineMissedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.OfferedDeadlineMissedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.OfferedDeadlineMissedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// OfferedIncompatibleQosStatus pairs with OfferedIncompatibleQosStatusPlugin, separate from
    /// RequestedIncompatibleQosStatus further down.
    /// </summary>
    public class OfferedIncompatibleQosStatusSupport : TypeSupport<OfferedIncompatibleQosStatus>
    {
        public static OfferedIncompatibleQosStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OfferedIncompatibleQosStatusSupport, OfferedIncompatibleQosStatus>();

        public OfferedIncompatibleQosStatusSupport()
            : base(new global::DDSMonitoring.Implementation.OfferedIncompatibleQosStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.OfferedIncompatibleQosStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// OwnershipQosPolicy: the three Ownership supports, for the policy, its kind and the strength
    /// policy, share no state.
    /// </summary>
    public class OwnershipQosPolicySupport : TypeSupport<OwnershipQosPolicy>
    {
        public static OwnershipQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OwnershipQosPolicySupport, OwnershipQosPolicy>();

        public OwnershipQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.OwnershipQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.OwnershipQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// OwnershipQosPolicyKind: this class is initialized only when it is touched itself, not when
    /// OwnershipQosPolicySupport is.
    /// </summary>
    public class OwnershipQosPolicyKindSupport : TypeSupport<OwnershipQosPolicyKind>
    {
        public static OwnershipQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OwnershipQosPolicyKindSupport, OwnershipQosPolicyKind>();

        public OwnershipQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.OwnershipQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.OwnershipQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// OwnershipStrengthQosPolicy pairs with OwnershipStrengthQosPolicyPlugin; its generic
    /// arguments name OwnershipStrengthQosPolicy, not the policy or kind above.
    /// </summary>
    public class OwnershipStrengthQosPolicySupport : TypeSupport<OwnershipStrengthQosPolicy>
    {
        public static OwnershipStrengthQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OwnershipStrengthQosPolicySupport, OwnershipStrengthQosPolicy>();

        public OwnershipStrengthQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.OwnershipStrengthQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.OwnershipStrengthQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// PartitionQosPolicy: Instance returns the same support on every read, while new
    /// PartitionQosPolicySupport() would be a different object with its own plugin.
    /// </summary>
    public class PartitionQosPolicySupport : TypeSupport<PartitionQosPolicy>
    {
        public static PartitionQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PartitionQosPolicySupport, PartitionQosPolicy>();

        public PartitionQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.PartitionQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.PartitionQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// PresentationQosPolicy pairs with PresentationQosPolicyPlugin;
    /// PresentationQosPolicyAccessScopeKind follows with its own support.
    /// </summary>
    public class PresentationQosPolicySupport : TypeSupport<PresentationQosPolicy>
    {
        public static PresentationQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PresentationQosPolicySupport, PresentationQosPolicy>();

        public PresentationQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.PresentationQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.PresentationQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// PresentationQosPolicyAccessScopeKind: the long name appears in full in every reference
    /// below, and none may differ from the others.
    /// </summary>
    public class PresentationQosPolicyAccessScopeKindSupport : TypeSupport<PresentationQosPolicyAccessScopeKind>
    {
        public static PresentationQosPolicyAccessScopeKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PresentationQosPolicyAccessScopeKindSupport, PresentationQosPolicyAccessScopeKind>();

        public PresentationQosPolicyAccessScopeKindSupport()
            : base(new global::DDSMonitoring.Implementation.PresentationQosPolicyAccessScopeKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.PresentationQosPolicyAccessScopeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ProfileQosPolicy pairs with ProfileQosPolicyPlugin; its dynamic type is created only once
    /// CreateDynamicType is reached through the Lazy value.
    /// </summary>
    public class ProfileQosPolicySupport : TypeSupport<ProfileQosPolicy>
    {
        public static ProfileQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ProfileQosPolicySupport, ProfileQosPolicy>();

        public ProfileQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.ProfileQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ProfileQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// PublicationMatchedStatus: SubscriptionMatchedStatus, its counterpart by name, has a separate
    /// support further down.
    /// </summary>
    public class PublicationMatchedStatusSupport : TypeSupport<PublicationMatchedStatus>
    {
        public static PublicationMatchedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublicationMatchedStatusSupport, PublicationMatchedStatus>();

        public PublicationMatchedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.PublicationMatchedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.PublicationMatchedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// QosPolicyCount pairs with QosPolicyCountPlugin; as for every support here, all setup happens
    /// in the base constructor call.
    /// </summary>
    public class QosPolicyCountSupport : TypeSupport<QosPolicyCount>
    {
        public static QosPolicyCountSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<QosPolicyCountSupport, QosPolicyCount>();

        public QosPolicyCountSupport()
            : base(new global::DDSMonitoring.Implementation.QosPolicyCountPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.QosPolicyCountPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReaderDataLifecycleQosPolicy: WriterDataLifecycleQosPolicy, the last class in the list, has
    /// the same shape and shares no state with it.
    /// </summary>
    public class ReaderDataLifecycleQosPolicySupport : TypeSupport<ReaderDataLifecycleQosPolicy>
    {
        public static ReaderDataLifecycleQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReaderDataLifecycleQosPolicySupport, ReaderDataLifecycleQosPolicy>();

        public ReaderDataLifecycleQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.ReaderDataLifecycleQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReaderDataLifecycleQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliabilityQosPolicy pairs with ReliabilityQosPolicyPlugin; its two Kind types follow,
    /// ordered by name.
    /// </summary>
    public class ReliabilityQosPolicySupport : TypeSupport<ReliabilityQosPolicy>
    {
        public static ReliabilityQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliabilityQosPolicySupport, ReliabilityQosPolicy>();

        public ReliabilityQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.ReliabilityQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliabilityQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliabilityQosPolicyAcknowledgmentModeKind sorts before ReliabilityQosPolicyKind because the
    /// order is by full name.
    /// </summary>
    public class ReliabilityQosPolicyAcknowledgmentModeKindSupport : TypeSupport<ReliabilityQosPolicyAcknowledgmentModeKind>
    {
        public static ReliabilityQosPolicyAcknowledgmentModeKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliabilityQosPolicyAcknowledgmentModeKindSupport, ReliabilityQosPolicyAcknowledgmentModeKind>();

        public ReliabilityQosPolicyAcknowledgmentModeKindSupport()
            : base(new global::DDSMonitoring.Implementation.ReliabilityQosPolicyAcknowledgmentModeKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliabilityQosPolicyAcknowledgmentModeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliabilityQosPolicyKind pairs with ReliabilityQosPolicyKindPlugin and builds its own
    /// dynamic type on first read.
    /// </summary>
    public class ReliabilityQosPolicyKindSupport : TypeSupport<ReliabilityQosPolicyKind>
    {
        public static ReliabilityQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliabilityQosPolicyKindSupport, ReliabilityQosPolicyKind>();

        public ReliabilityQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.ReliabilityQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliabilityQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliableReaderActivityChangedStatus pairs with ReliableReaderActivityChangedStatusPlugin; it
    /// and the two ReliableWriter supports below share no state.
    /// </summary>
    public class ReliableReaderActivityChangedStatusSupport : TypeSupport<ReliableReaderActivityChangedStatus>
    {
        public static ReliableReaderActivityChangedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliableReaderActivityChangedStatusSupport, ReliableReaderActivityChangedStatus>();

        public ReliableReaderActivityChangedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.ReliableReaderActivityChangedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliableReaderActivityChangedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliableWriterCacheChangedStatus: the factory is called with this class and
    /// ReliableWriterCacheChangedStatus, in that order.
    /// </summary>
    public class ReliableWriterCacheChangedStatusSupport : TypeSupport<ReliableWriterCacheChangedStatus>
    {
        public static ReliableWriterCacheChangedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliableWriterCacheChangedStatusSupport, ReliableWriterCacheChangedStatus>();

        public ReliableWriterCacheChangedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.ReliableWriterCacheChangedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliableWriterCacheChangedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ReliableWriterCacheEventCount pairs with ReliableWriterCacheEventCountPlugin and has a
    /// support of its own, apart from the status type above.
    /// </summary>
    public class ReliableWriterCacheEventCountSupport : TypeSupport<ReliableWriterCacheEventCount>
    {
        public static ReliableWriterCacheEventCountSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliableWriterCacheEventCountSupport, ReliableWriterCacheEventCount>();

        public ReliableWriterCacheEventCountSupport()
            : base(new global::DDSMonitoring.Implementation.ReliableWriterCacheEventCountPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ReliableWriterCacheEventCountPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// RequestedDeadlineMissedStatus is separate from OfferedDeadlineMissedStatus, and each has its
    /// own static Instance.
    /// </summary>
    public class RequestedDeadlineMissedStatusSupport : TypeSupport<RequestedDeadlineMissedStatus>
    {
        public static RequestedDeadlineMissedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RequestedDeadlineMissedStatusSupport, RequestedDeadlineMissedStatus>();

        public RequestedDeadlineMissedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.RequestedDeadlineMissedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.RequestedDeadlineMissedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// RequestedIncompatibleQosStatus pairs with RequestedIncompatibleQosStatusPlugin; its Lazy is
    /// evaluated at most once per support object.
    /// </summary>
    public class RequestedIncompatibleQosStatusSupport : TypeSupport<RequestedIncompatibleQosStatus>
    {
        public static RequestedIncompatibleQosStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RequestedIncompatibleQosStatusSupport, RequestedIncompatibleQosStatus>();

        public RequestedIncompatibleQosStatusSupport()
            : base(new global::DDSMonitoring.Implementation.RequestedIncompatibleQosStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.RequestedIncompatibleQosStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ResourceLimitsQosPolicy: SystemResourceLimitsQosPolicy, sorted later under S, is a separate
    /// type with a separate support.
    /// </summary>
    public class ResourceLimitsQosPolicySupport : TypeSupport<ResourceLimitsQosPolicy>
    {
        public static ResourceLimitsQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ResourceLimitsQosPolicySupport, ResourceLimitsQosPolicy>();

        public ResourceLimitsQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.ResourceLimitsQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ResourceLimitsQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleLostStatus pairs with SampleLostStatusPlugin; SampleLostStatusKind follows with its
    /// own support.
    /// </summary>
    public class SampleLostStatusSupport : TypeSupport<SampleLostStatus>
    {
        public static SampleLostStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleLostStatusSupport, SampleLostStatus>();

        public SampleLostStatusSupport()
            : base(new global::DDSMonitoring.Implementation.SampleLostStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleLostStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleLostStatusKind: reading Instance here never initializes SampleLostStatusSupport.
    /// </summary>
    public class SampleLostStatusKindSupport : TypeSupport<SampleLostStatusKind>
    {
        public static SampleLostStatusKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleLostStatusKindSupport, SampleLostStatusKind>();

        public SampleLostStatusKindSupport()
            : base(new global::DDSMonitoring.Implementation.SampleLostStatusKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleLostStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleRejectedStatus pairs with SampleRejectedStatusPlugin, and SampleRejectedStatusKind
    /// again has a support of its own.
    /// </summary>
    public class SampleRejectedStatusSupport : TypeSupport<SampleRejectedStatus>
    {
        public static SampleRejectedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleRejectedStatusSupport, SampleRejectedStatus>();

        public SampleRejectedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.SampleRejectedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleRejectedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleRejectedStatusKind pairs with SampleRejectedStatusKindPlugin; its dynamic type comes
    /// from the static CreateDynamicType, not from the plugin object.
    /// </summary>
    public class SampleRejectedStatusKindSupport : TypeSupport<SampleRejectedStatusKind>
    {
        public static SampleRejectedStatusKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleRejectedStatusKindSupport, SampleRejectedStatusKind>();

        public SampleRejectedStatusKindSupport()
            : base(new global::DDSMonitoring.Implementation.SampleRejectedStatusKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleRejectedStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleStateKind is the managed side of the single uint in SampleStateKindUnmanaged.
    /// </summary>
    public class SampleStateKindSupport : TypeSupport<SampleStateKind>
    {
        public static SampleStateKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleStateKindSupport, SampleStateKind>();

        public SampleStateKindSupport()
            : base(new global::DDSMonitoring.Implementation.SampleStateKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleStateKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SampleStateMask maps to SampleStateMaskUnmanaged, also a single uint.
    /// </summary>
    public class SampleStateMaskSupport : TypeSupport<SampleStateMask>
    {
        public static SampleStateMaskSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleStateMaskSupport, SampleStateMask>();

        public SampleStateMaskSupport()
            : base(new global::DDSMonitoring.Implementation.SampleStateMaskPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SampleStateMaskPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SequenceNumber_t pairs with SequenceNumber_tPlugin; the _t suffix stays on the data type
    /// name and is followed by Support or Plugin.
    /// </summary>
    public class SequenceNumber_tSupport : TypeSupport<SequenceNumber_t>
    {
        public static SequenceNumber_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SequenceNumber_tSupport, SequenceNumber_t>();

        public SequenceNumber_tSupport()
            : base(new global::DDSMonitoring.Implementation.SequenceNumber_tPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SequenceNumber_tPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// StatusKind is the managed side of StatusKindUnmanaged, whose one value is a 64-bit ulong
    /// rather than the uint of the state masks.
    /// </summary>
    public class StatusKindSupport : TypeSupport<StatusKind>
    {
        public static StatusKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StatusKindSupport, StatusKind>();

        public StatusKindSupport()
            : base(new global::DDSMonitoring.Implementation.StatusKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.StatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// StatusMask pairs with StatusMaskPlugin and is initialized separately from StatusKind.
    /// </summary>
    public class StatusMaskSupport : TypeSupport<StatusMask>
    {
        public static StatusMaskSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StatusMaskSupport, StatusMask>();

        public StatusMaskSupport()
            : base(new global::DDSMonitoring.Implementation.StatusMaskPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.StatusMaskPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// StringSequence is the managed side of StringSequenceUnmanaged; changing the bounds in
    /// StringSequencePlugin's dynamic type means changing that struct's Initialize and ToNative
    /// too.
    /// </summary>
    public class StringSequenceSupport : TypeSupport<StringSequence>
    {
        public static StringSequenceSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StringSequenceSupport, StringSequence>();

        public StringSequenceSupport()
            : base(new global::DDSMonitoring.Implementation.StringSequencePlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.StringSequencePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SubscriptionMatchedStatus pairs with SubscriptionMatchedStatusPlugin and shares no state
    /// with PublicationMatchedStatusSupport.
    /// </summary>
    public class SubscriptionMatchedStatusSupport : TypeSupport<SubscriptionMatchedStatus>
    {
        public static SubscriptionMatchedStatusSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SubscriptionMatchedStatusSupport, SubscriptionMatchedStatus>();

        public SubscriptionMatchedStatusSupport()
            : base(new global::DDSMonitoring.Implementation.SubscriptionMatchedStatusPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SubscriptionMatchedStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// SystemResourceLimitsQosPolicy pairs with SystemResourceLimitsQosPolicyPlugin; the factory
    /// call in Instance runs only when this class is first touched.
    /// </summary>
    public class SystemResourceLimitsQosPolicySupport : TypeSupport<SystemResourceLimitsQosPolicy>
    {
        public static SystemResourceLimitsQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SystemResourceLimitsQosPolicySupport, SystemResourceLimitsQosPolicy>();

        public SystemResourceLimitsQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.SystemResourceLimitsQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.SystemResourceLimitsQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TimeBasedFilterQosPolicy pairs with TimeBasedFilterQosPolicyPlugin; a Lazy that has not been
    /// read holds only the lambda and no dynamic type.
    /// </summary>
    public class TimeBasedFilterQosPolicySupport : TypeSupport<TimeBasedFilterQosPolicy>
    {
        public static TimeBasedFilterQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TimeBasedFilterQosPolicySupport, TimeBasedFilterQosPolicy>();

        public TimeBasedFilterQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.TimeBasedFilterQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TimeBasedFilterQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TopicDataQosPolicy: like GroupDataQosPolicy and UserDataQosPolicy, it has a separate support
    /// with its own plugin.
    /// </summary>
    public class TopicDataQosPolicySupport : TypeSupport<TopicDataQosPolicy>
    {
        public static TopicDataQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicDataQosPolicySupport, TopicDataQosPolicy>();

        public TopicDataQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.TopicDataQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TopicDataQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TopicQueryDispatchQosPolicy pairs with TopicQueryDispatchQosPolicyPlugin; its Instance is
    /// get-only and set once.
    /// </summary>
    public class TopicQueryDispatchQosPolicySupport : TypeSupport<TopicQueryDispatchQosPolicy>
    {
        public static TopicQueryDispatchQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicQueryDispatchQosPolicySupport, TopicQueryDispatchQosPolicy>();

        public TopicQueryDispatchQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.TopicQueryDispatchQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TopicQueryDispatchQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TransportMulticastQosPolicyKind has a support of its own, and its dynamic type is
    /// independent of TransportPriorityQosPolicy's.
    /// </summary>
    public class TransportMulticastQosPolicyKindSupport : TypeSupport<TransportMulticastQosPolicyKind>
    {
        public static TransportMulticastQosPolicyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportMulticastQosPolicyKindSupport, TransportMulticastQosPolicyKind>();

        public TransportMulticastQosPolicyKindSupport()
            : base(new global::DDSMonitoring.Implementation.TransportMulticastQosPolicyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TransportMulticastQosPolicyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TransportPriorityQosPolicy is the managed side of TransportPriorityQosPolicyUnmanaged, whose
    /// lower-case int value is copied in both directions.
    /// </summary>
    public class TransportPriorityQosPolicySupport : TypeSupport<TransportPriorityQosPolicy>
    {
        public static TransportPriorityQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TransportPriorityQosPolicySupport, TransportPriorityQosPolicy>();

        public TransportPriorityQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.TransportPriorityQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TransportPriorityQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TypeConsistencyEnforcementQosPolicy pairs with TypeConsistencyEnforcementQosPolicyPlugin;
    /// TypeConsistencyKind follows with its own support.
    /// </summary>
    public class TypeConsistencyEnforcementQosPolicySupport : TypeSupport<TypeConsistencyEnforcementQosPolicy>
    {
        public static TypeConsistencyEnforcementQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TypeConsistencyEnforcementQosPolicySupport, TypeConsistencyEnforcementQosPolicy>();

        public TypeConsistencyEnforcementQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.TypeConsistencyEnforcementQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TypeConsistencyEnforcementQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// TypeConsistencyKind: a support made here never reads the Lazy of
    /// TypeConsistencyEnforcementQosPolicySupport.
    /// </summary>
    public class TypeConsistencyKindSupport : TypeSupport<TypeConsistencyKind>
    {
        public static TypeConsistencyKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TypeConsistencyKindSupport, TypeConsistencyKind>();

        public TypeConsistencyKindSupport()
            : base(new global::DDSMonitoring.Implementation.TypeConsistencyKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.TypeConsistencyKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// UserDataQosPolicy pairs with UserDataQosPolicyPlugin; reading its dynamic type twice returns
    /// the one object Lazy stored the first time.
    /// </summary>
    public class UserDataQosPolicySupport : TypeSupport<UserDataQosPolicy>
    {
        public static UserDataQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<UserDataQosPolicySupport, UserDataQosPolicy>();

        public UserDataQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.UserDataQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.UserDataQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ViewStateKind is the managed side of the single uint in ViewStateKindUnmanaged.
    /// </summary>
    public class ViewStateKindSupport : TypeSupport<ViewStateKind>
    {
        public static ViewStateKindSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ViewStateKindSupport, ViewStateKind>();

        public ViewStateKindSupport()
            : base(new global::DDSMonitoring.Implementation.ViewStateKindPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ViewStateKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// ViewStateMask maps to ViewStateMaskUnmanaged, also one uint copied unchanged.
    /// </summary>
    public class ViewStateMaskSupport : TypeSupport<ViewStateMask>
    {
        public static ViewStateMaskSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ViewStateMaskSupport, ViewStateMask>();

        public ViewStateMaskSupport()
            : base(new global::DDSMonitoring.Implementation.ViewStateMaskPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.ViewStateMaskPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// WriterDataLifecycleQosPolicy, last in alphabetical order, pairs with
    /// WriterDataLifecycleQosPolicyPlugin like every class above.
    /// </summary>
    public class WriterDataLifecycleQosPolicySupport : TypeSupport<WriterDataLifecycleQosPolicy>
    {
        public static WriterDataLifecycleQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WriterDataLifecycleQosPolicySupport, WriterDataLifecycleQosPolicy>();

        public WriterDataLifecycleQosPolicySupport()
            : base(new global::DDSMonitoring.Implementation.WriterDataLifecycleQosPolicyPlugin(),
                   new Lazy<DynamicType>(() => global::DDSMonitoring.Implementation.WriterDataLifecycleQosPolicyPlugin.CreateDynamicType(true)))
        {
        }
    }
}
