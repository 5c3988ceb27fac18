/*
 * Defines two nested writer-settings containers. One is a transfer-mode policy wrapping a single
 * shared-memory settings object; the other is DataWriterQos, which aggregates that policy with
 * many other policy objects, including DataWriterResourceLimitsQosPolicy and
 * TransportEncapsulationQosPolicy. Both follow one pattern: a default constructor that builds a
 * fresh object for every member, an initializing constructor that stores the caller's objects, and
 * a copy constructor, used by Clone, that rebuilds each member through that member's own copy
 * constructor. Equality is structural, delegating to each member's Equals, and hashing combines
 * each member's hash. Text formatting is delegated to the matching Support singleton.
 */
namespace DDSMonitoring
{
    using System;

    using Renlarex.Types;

    #region DataWriterTransferModeQosPolicy

    /// <summary>
    /// This QoS policy controls how the data samples passed in by the user are
    /// transferred.
    /// </summary>
    public class DataWriterTransferModeQosPolicy : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<DataWriterTransferModeQosPolicy>
    {
        /// <summary>
        /// Control the properties of the shared memory reference transfer mode.
        /// </summary>
        public DataWriterShmemRefTransferModeSettings shmem_ref_settings { get; set; } = default(DataWriterShmemRefTransferModeSettings);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataWriterTransferModeQosPolicy()
        {
            // Creates its own settings object with both flags false, so a default policy holds no
            // null member and can be compared and copied straight away.
            this.shmem_ref_settings = new DataWriterShmemRefTransferModeSettings();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public DataWriterTransferModeQosPolicy(
        DataWriterShmemRefTransferModeSettings shmem_ref_settings)
        {
            // Keeps the caller's settings object by reference, so later changes to that object
            // show through this policy. If the argument is null, Equals on this instance throws
            // NullReferenceException. A copy of such a policy gets a new settings object with both
            // flags false, because the settings copy constructor returns early on null.
            this.shmem_ref_settings = shmem_ref_settings;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DataWriterTransferModeQosPolicy(DataWriterTransferModeQosPolicy other)
        {
            // A null source returns early and leaves shmem_ref_settings null, because its
            // initializer is the default of a class type.
            if (other == null)
            {
                return;
            }
            // Copies through the settings copy constructor, so the flags on the copy can change
            // without touching the source.
            this.shmem_ref_settings = new DataWriterShmemRefTransferModeSettings(other.shmem_ref_settings);
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, typed as object for ICloneable.
        /// </summary>
        public object Clone() => new DataWriterTransferModeQosPolicy(this);

        /// <summary>
        /// Hashes the settings through their own GetHashCode, which combines the two flags. A null
        /// member adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            hash.Add(this.shmem_ref_settings);
            return hash.ToHashCode();
        }

        public bool Equals(DataWriterTransferModeQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Delegates to the settings type's typed Equals, which compares both flags. A null
            // member on the other side gives false.
            return this.shmem_ref_settings.Equals(other.shmem_ref_settings)
            ;
        }

        public override bool Equals(object obj) => this.Equals(obj as DataWriterTransferModeQosPolicy);

        public override string ToString() => DataWriterTransferModeQosPolicySupport.Instance.ToString(this);
    }
    #endregion // DataWriterTransferModeQosPolicy

    #region DataWriterQos

    /// <summary>
    /// This aggregator is a set of QoS for DataWriters
    /// </summary>
    public class DataWriterQos : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<DataWriterQos>
    {
        /// <summary>
        /// Each policy property has a public setter and holds the default of its type until a
        /// constructor runs. The default constructor replaces every one of them with a new
        /// instance.
        /// </summary>
        public DurabilityQosPolicy durability { get; set; } = default(DurabilityQosPolicy);

        public DurabilityServiceQosPolicy durability_service { get; set; } = default(DurabilityServiceQosPolicy);

        public DeadlineQosPolicy deadline { get; set; } = default(DeadlineQosPolicy);

        public LatencyBudgetQosPolicy latency_budget { get; set; } = default(LatencyBudgetQosPolicy);

        public LivelinessQosPolicy liveliness { get; set; } = default(LivelinessQosPolicy);

        public ReliabilityQosPolicy reliability { get; set; } = default(ReliabilityQosPolicy);

        public DestinationOrderQosPolicy destination_order { get; set; } = default(DestinationOrderQosPolicy);

        public HistoryQosPolicy history { get; set; } = default(HistoryQosPolicy);

        public ResourceLimitsQosPolicy resource_limits { get; set; } = default(ResourceLimitsQosPolicy);

        public TransportPriorityQosPolicy transport_priority { get; set; } = default(TransportPriorityQosPolicy);

        public LifespanQosPolicy lifespan { get; set; } = default(LifespanQosPolicy);

        public UserDataQosPolicy user_data { get; set; } = default(UserDataQosPolicy);

        public OwnershipQosPolicy ownership { get; set; } = default(OwnershipQosPolicy);

        public OwnershipStrengthQosPolicy ownership_strength { get; set; } = default(OwnershipStrengthQosPolicy);

        public WriterDataLifecycleQosPolicy writer_data_lifecycle { get; set; } = default(WriterDataLifecycleQosPolicy);

        public DataRepresentationQosPolicy data_representation { get; set; } = default(DataRepresentationQosPolicy);

        public DataTagQosPolicy data_tags { get; set; } = default(DataTagQosPolicy);

        public DataWriterResourceLimitsQosPolicy writer_resource_limits { get; set; } = default(DataWriterResourceLimitsQosPolicy);

        public DataWriterProtocolQosPolicy protocol { get; set; } = default(DataWriterProtocolQosPolicy);

        public TransportSelectionQosPolicy transport_selection { get; set; } = default(TransportSelectionQosPolicy);

        public TransportUnicastQosPolicy unicast { get; set; } = default(TransportUnicastQosPolicy);

        public TransportEncapsulationQosPolicy encapsulation { get; set; } = default(TransportEncapsulationQosPolicy);

        public PublishModeQosPolicy publish_mode { get; set; } = default(PublishModeQosPolicy);

        public PropertyQosPolicy property { get; set; } = default(PropertyQosPolicy);

        public ServiceQosPolicy service { get; set; } = default(ServiceQosPolicy);

        public BatchQosPolicy batch { get; set; } = default(BatchQosPolicy);

        public MultiChannelQosPolicy multi_channel { get; set; } = default(MultiChannelQosPolicy);

        public AvailabilityQosPolicy availability { get; set; } = default(AvailabilityQosPolicy);

        public EntityNameQosPolicy publication_name { get; set; } = default(EntityNameQosPolicy);

        public TopicQueryDispatchQosPolicy topic_query { get; set; } = default(TopicQueryDispatchQosPolicy);

        public DataWriterTransferModeQosPolicy transfer_mode { get; set; } = default(DataWriterTransferModeQosPolicy);

        public TypeSupportQosPolicy type_support { get; set; } = default(TypeSupportQosPolicy);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataWriterQos()
        {
            // Builds every policy with its own default constructor, so a default aggregate has no
            // null members and shares nothing with other instances. Nested defaults, such as the
            // replacement kind in writer_resource_limits, come from those constructors.
            this.durability = new DurabilityQosPolicy();
            this.durability_service = new DurabilityServiceQosPolicy();
            this.deadline = new DeadlineQosPolicy();
            this.latency_budget = new LatencyBudgetQosPolicy();
            this.liveliness = new LivelinessQosPolicy();
            this.reliability = new ReliabilityQosPolicy();
            this.destination_order = new DestinationOrderQosPolicy();
            this.history = new HistoryQosPolicy();
            this.resource_limits = new ResourceLimitsQosPolicy();
            this.transport_priority = new TransportPriorityQosPolicy();
            this.lifespan = new LifespanQosPolicy();
            this.user_data = new UserDataQosPolicy();
            this.ownership = new OwnershipQosPolicy();
            this.ownership_strength = new OwnershipStrengthQosPolicy();
            this.writer_data_lifecycle = new WriterDataLifecycleQosPolicy();
            this.data_representation = new DataRepresentationQosPolicy();
            this.data_tags = new DataTagQosPolicy();
            this.writer_resource_limits = new DataWriterResourceLimitsQosPolicy();
            this.protocol = new DataWriterProtocolQosPolicy();
            this.transport_selection = new TransportSelectionQosPolicy();
            this.unicast = new TransportUnicastQosPolicy();
            this.encapsulation = new TransportEncapsulationQosPolicy();
            this.publish_mode = new PublishModeQosPolicy();
            this.property = new PropertyQosPolicy();
            this.service = new ServiceQosPolicy();
            this.batch = new BatchQosPolicy();
            this.multi_channel = new MultiChannelQosPolicy();
            this.availability = new AvailabilityQosPolicy();
            this.publication_name = new EntityNameQosPolicy();
            this.topic_query = new TopicQueryDispatchQosPolicy();
            this.transfer_mode = new DataWriterTransferModeQosPolicy();
            this.type_support = new TypeSupportQosPolicy();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public DataWriterQos(
        DurabilityQosPolicy durability,
        DurabilityServiceQosPolicy durability_service,
        DeadlineQosPolicy deadline,
        LatencyBudgetQosPolicy latency_budget,
        LivelinessQosPolicy liveliness,
        ReliabilityQosPolicy reliability,
        DestinationOrderQosPolicy destination_order,
        HistoryQosPolicy history,
        ResourceLimitsQosPolicy resource_limits,
        TransportPriorityQosPolicy transport_priority,
        LifespanQosPolicy lifespan,
        UserDataQosPolicy user_data,
        OwnershipQosPolicy ownership,
        OwnershipStrengthQosPolicy ownership_strength,
        WriterDataLifecycleQosPolicy writer_data_lifecycle,
        DataRepresentationQosPolicy data_representation,
        DataTagQosPolicy data_tags,
        DataWriterResourceLimitsQosPolicy writer_resource_limits,
        DataWriterProtocolQosPolicy protocol,
        TransportSelectionQosPolicy transport_selection,
        TransportUnicastQosPolicy unicast,
        TransportEncapsulationQosPolicy encapsulation,
        PublishModeQosPolicy publish_mode,
        PropertyQosPolicy property,
        ServiceQosPolicy service,
        BatchQosPolicy batch,
        MultiChannelQosPolicy multi_channel,
        AvailabilityQosPolicy availability,
        EntityNameQosPolicy publication_name,
        TopicQueryDispatchQosPolicy topic_query,
        DataWriterTransferModeQosPolicy transfer_mode,
        TypeSupportQosPolicy type_support)
        {
            // Stores each policy object as given, with no copying or null checks, so this QoS
            // shares those objects with the caller. The copy constructor or Clone gives an
            // independent set.
            this.durability = durability;
            this.durability_service = durability_service;
            this.deadline = deadline;
            this.latency_budget = latency_budget;
            this.liveliness = liveliness;
            this.reliability = reliability;
            this.destination_order = destination_order;
            this.history = history;
            this.resource_limits = resource_limits;
            this.transport_priority = transport_priority;
            this.lifespan = lifespan;
            this.user_data = user_data;
            this.ownership = ownership;
            this.ownership_strength = ownership_strength;
            this.writer_data_lifecycle = writer_data_lifecycle;
            this.data_representation = data_representation;
            this.data_tags = data_tags;
            this.writer_resource_limits = writer_resource_limits;
            this.protocol = protocol;
            this.transport_selection = transport_selection;
            this.unicast = unicast;
            this.encapsulation = encapsulation;
            this.publish_mode = publish_mode;
            this.property = property;
            this.service = service;
            this.batch = batch;
            this.multi_channel = multi_channel;
            this.availability = availability;
            this.publication_name = publication_name;
            this.topic_query = topic_query;
            this.transfer_mode = transfer_mode;
            this.type_support = type_support;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DataWriterQos(DataWriterQos other)
        {
            // On a null source the constructor returns before any assignment. Every policy
            // property then stays at its type's default value instead of the fresh objects the
            // default constructor creates.
            if (other == null)
            {
                return;
            }
            // Each member is rebuilt through its own copy constructor, in the order the properties
            // are declared, matching GetHashCode and Equals. For the types shown here the copying
            // reaches nested objects: writer_resource_limits copies its allocation settings, and
            // encapsulation copies each settings element.
            this.durability = new DurabilityQosPolicy(other.durability);
            this.durability_service = new DurabilityServiceQosPolicy(other.durability_service);
            this.deadline = new DeadlineQosPolicy(other.deadline);
            this.latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);
            this.liveliness = new LivelinessQosPolicy(other.liveliness);
            this.reliability = new ReliabilityQosPolicy(other.reliability);
            this.destination_order = new DestinationOrderQosPolicy(other.destination_order);
            this.history = new HistoryQosPolicy(other.history);
            this.resource_limits = new ResourceLimitsQosPolicy(other.resource_limits);
            this.transport_priority = new TransportPriorityQosPolicy(other.transport_priority);
            this.lifespan = new LifespanQosPolicy(other.lifespan);
            this.user_data = new UserDataQosPolicy(other.user_data);
            this.ownership = new OwnershipQosPolicy(other.ownership);
            this.ownership_strength = new OwnershipStrengthQosPolicy(other.ownership_strength);
            this.writer_data_lifecycle = new WriterDataLifecycleQosPolicy(other.writer_data_lifecycle);
            this.data_representation = new DataRepresentationQosPolicy(other.data_representation);
            this.data_tags = new DataTagQosPolicy(other.data_tags);
            this.writer_resource_limits = new DataWriterResourceLimitsQosPolicy(other.writer_resource_limits);
            this.protocol = new DataWriterProtocolQosPolicy(other.protocol);
            this.transport_selection = new TransportSelectionQosPolicy(other.transport_selection);
            this.unicast = new TransportUnicastQosPolicy(other.unicast);
            this.encapsulation = new TransportEncapsulationQosPolicy(other.encapsulation);
            this.publish_mode = new PublishModeQosPolicy(other.publish_mode);
            this.property = new PropertyQosPolicy(other.property);
            this.service = new ServiceQosPolicy(other.service);
            this.batch = new BatchQosPolicy(other.batch);
            this.multi_channel = new MultiChannelQosPolicy(other.multi_channel);
            this.availability = new AvailabilityQosPolicy(other.availability);
            this.publication_name = new EntityNameQosPolicy(other.publication_name);
            this.topic_query = new TopicQueryDispatchQosPolicy(other.topic_query);
            this.transfer_mode = new DataWriterTransferModeQosPolicy(other.transfer_mode);
            this.type_support = new TypeSupportQosPolicy(other.type_support);
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, typed as object for ICloneable, so no
        /// member object is shared with the source.
        /// </summary>
        public object Clone() => new DataWriterQos(this);

        /// <summary>
        /// Folds each member's hash into one System.HashCode in declaration order. Some members
        /// hash only part of their state; encapsulation, for example, hashes only its element
        /// count. Two QoS objects can therefore hash alike while Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            hash.Add(this.durability);
            hash.Add(this.durability_service);
            hash.Add(this.deadline);
            hash.Add(this.latency_budget);
            hash.Add(this.liveliness);
            hash.Add(this.reliability);
            hash.Add(this.destination_order);
            hash.Add(this.history);
            hash.Add(this.resource_limits);
            hash.Add(this.transport_priority);
            hash.Add(this.lifespan);
            hash.Add(this.user_data);
            hash.Add(this.ownership);
            hash.Add(this.ownership_strength);
            hash.Add(this.writer_data_lifecycle);
            hash.Add(this.data_representation);
            hash.Add(this.data_tags);
            hash.Add(this.writer_resource_limits);
            hash.Add(this.protocol);
            hash.Add(this.transport_selection);
            hash.Add(this.unicast);
            hash.Add(this.encapsulation);
            hash.Add(this.publish_mode);
            hash.Add(this.property);
            hash.Add(this.service);
            hash.Add(this.batch);
            hash.Add(this.multi_channel);
            hash.Add(this.availability);
            hash.Add(this.publication_name);
            hash.Add(this.topic_query);
            hash.Add(this.transfer_mode);
            hash.Add(this.type_support);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Two instances are equal only when every member's Equals agrees. Members are checked in
        /// declaration order with early exit, so two QoS objects that differ only in type_support
        /// run every earlier comparison before returning false.
        /// </summary>
        public bool Equals(DataWriterQos other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Calls Equals on this instance's members. A member of class type, such as
            // writer_resource_limits or transfer_mode, that was set to null through a setter or
            // the initializing constructor throws NullReferenceException when reached.
            return this.durability.Equals(other.durability)
            && this.durability_service.Equals(other.durability_service)
            && this.deadline.Equals(other.deadline)
            && this.latency_budget.Equals(other.latency_budget)
            && this.liveliness.Equals(other.liveliness)
            && this.reliability.Equals(other.reliability)
            && this.destination_order.Equals(other.destination_order)
            && this.history.Equals(other.history)
            && this.resource_limits.Equals(other.resource_limits)
            && this.transport_priority.Equals(other.transport_priority)
            && this.lifespan.Equals(other.lifespan)
            && this.user_data.Equals(other.user_data)
            && this.ownership.Equals(other.ownership)
            && this.ownership_strength.Equals(other.ownership_strength)
            && this.writer_data_lifecycle.Equals(other.writer_data_lifecycle)
            && this.data_representation.Equals(other.data_representation)
            && this.data_tags.Equals(other.data_tags)
            && this.writer_resource_limits.Equals(other.writer_resource_limits)
            && this.protocol.Equals(other.protocol)
            && this.transport_selection.Equals(other.transport_selection)
            && this.unicast.Equals(other.unicast)
            && this.encapsulation.Equals(other.encapsulation)
            && this.publish_mode.Equals(other.publish_mode)
            && this.property.Equals(other.property)
            && this.service.Equals(other.service)
            && this.batch.Equals(other.batch)
            && this.multi_channel.Equals(other.multi_channel)
            && this.availability.Equals(other.availability)
            && this.publication_name.Equals(other.publication_name)
            && this.topic_query.Equals(other.topic_query)
            && this.transfer_mode.Equals(other.transfer_mode)
            && this.type_support.Equals(other.type_support)
            ;
        }

        /// <summary>
        /// The as cast makes null, or any object of another type, compare false through the typed
        /// overload.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as DataWriterQos);

        /// <summary>
        /// Formatting comes from DataWriterQosSupport.Instance, so adding a property does not
        /// change the text unless that support type handles it.
        /// </summary>
        public override string ToString() => DataWriterQosSupport.Instance.ToString(this);
    }
    #endregion // DataWriterQos
}
