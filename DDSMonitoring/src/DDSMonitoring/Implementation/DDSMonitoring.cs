/*
 * Converts three discovery sample types between managed objects and the native layouts of the
 * Renlarex type plugin layer: topic, publication and subscription builtin topic data. Each
 * Unmanaged struct mirrors one sample field by field and has four methods. Initialize sets up
 * native storage, ToNative copies a managed sample in, FromNative copies it back out into a
 * caller's object, and Destroy tears the members down. The two plugin classes describe the topic
 * and publication samples as mutable dynamic struct types and bind each description to its
 * Unmanaged struct. The field list, the dynamic member list and the 255-character string bound
 * must change together.
 */
namespace DDSMonitoring.Implementation
{
    #region Topic

    #region TopicBuiltinTopicDataUnmanaged

    /// <summary>
    /// Native-side mirror of a TopicBuiltinTopicData sample: a key, two bounded strings and fifteen
    /// QoS policy structs, eighteen fields in all. Each non-string field is itself an Unmanaged
    /// struct with its own Initialize, ToNative, FromNative and Destroy. The four methods below
    /// only forward to those, visiting the fields in declaration order.
    /// </summary>
    public struct
    TopicBuiltinTopicDataUnmanaged
    :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TopicBuiltinTopicData>
    {
        /// <summary>
        /// <para>
        /// Discovery-specific entity <see cref="BuiltinTopicKey_t"/> value of the associated builtin topic.
        /// </para>
        /// </summary>
        private BuiltinTopicKey_tUnmanaged key;

        /// <summary>
        /// <para>
        /// The name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString name;

        /// <summary>
        /// <para>
        /// The type name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString type_name;

        /// <summary>
        /// The policy fields start here. transport_priority, history and resource_limits in this
        /// list appear only in this struct, not in the publication or subscription structs further
        /// down.
        /// </summary>
        private DurabilityQosPolicyUnmanaged durability;

        /// <summary>
        /// Like the other policy fields, it is converted only through its own Unmanaged type; this
        /// struct adds no checks of its own for it.
        /// </summary>
        private DurabilityServiceQosPolicyUnmanaged durability_service;

        private DeadlineQosPolicyUnmanaged deadline;

        private LatencyBudgetQosPolicyUnmanaged latency_budget;

        private LivelinessQosPolicyUnmanaged liveliness;

        private ReliabilityQosPolicyUnmanaged reliability;

        /// <summary>
        /// Found only in the topic sample among the three structs in this file.
        /// </summary>
        private TransportPriorityQosPolicyUnmanaged transport_priority;

        private LifespanQosPolicyUnmanaged lifespan;

        private DestinationOrderQosPolicyUnmanaged destination_order;

        private HistoryQosPolicyUnmanaged history;

        private ResourceLimitsQosPolicyUnmanaged resource_limits;

        /// <summary>
        /// <para>
        /// <see cref="OwnershipQosPolicy"/> which specifies whether it is allowed for multiple writers to write the
        /// same instance or if a single one must be selected.
        /// </para>
        /// </summary>
        private OwnershipQosPolicyUnmanaged ownership;

        /// <summary>
        /// topic_data is carried by all three sample structs in this file.
        /// </summary>
        private TopicDataQosPolicyUnmanaged topic_data;

        private TypeConsistencyEnforcementQosPolicyUnmanaged type_consistency;

        /// <summary>
        /// Last of the eighteen fields, matching the eighteen members, numbered 0 to 17, that
        /// TopicBuiltinTopicDataPlugin.CreateDynamicType declares.
        /// </summary>
        private DataRepresentationQosPolicyUnmanaged data_representation;

        #region IUnmanagedSampleType implementation
        /// <summary>
        /// Releases what the members hold. With optionalsOnly true it returns before touching any
        /// field. A caller that needs the strings and policies released must pass false, and that
        /// false is then forwarded to every nested Destroy. For example, Destroy(true) leaves key,
        /// name and all policies as they were, and a later Destroy(false) still has to run.
        /// </summary>
        public void
        Destroy(bool optionalsOnly)
        {
            // No field of this struct is handled in optionals-only mode, so that mode ends here.
            if (optionalsOnly)
            {
                return;
            }

            // optionalsOnly is always false once this line is reached, so each nested struct also
            // gets a full teardown.
            this.key.Destroy(optionalsOnly);
            // The strings take no flag; NativeString.Destroy is called for both name and
            // type_name.
            this.name.Destroy();
            this.type_name.Destroy();
            this.durability.Destroy(optionalsOnly);
            this.durability_service.Destroy(optionalsOnly);
            this.deadline.Destroy(optionalsOnly);
            this.latency_budget.Destroy(optionalsOnly);
            this.liveliness.Destroy(optionalsOnly);
            this.reliability.Destroy(optionalsOnly);
            this.transport_priority.Destroy(optionalsOnly);
            this.lifespan.Destroy(optionalsOnly);
            this.destination_order.Destroy(optionalsOnly);
            this.history.Destroy(optionalsOnly);
            this.resource_limits.Destroy(optionalsOnly);
            this.ownership.Destroy(optionalsOnly);
            this.topic_data.Destroy(optionalsOnly);
            this.type_consistency.Destroy(optionalsOnly);
            this.data_representation.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies native contents into the caller's TopicBuiltinTopicData instead of returning a
        /// new one. The strings are assigned to the sample's properties, and each key or policy
        /// struct is handed the matching sample member to fill. keysOnly is not read, and every
        /// nested call gets false, so all eighteen members are converted on each call.
        /// </summary>
        public void
        FromNative(TopicBuiltinTopicData sample, bool keysOnly = false)
        {
            // The key comes first, as in every method of this struct, but nothing in this method
            // depends on that order.
            this.key.FromNative(sample.key, false);
            // The value returned by NativeString.FromNative replaces whatever name the sample held
            // before.
            sample.name = this.name.FromNative();
            sample.type_name = this.type_name.FromNative();
            this.durability.FromNative(sample.durability, false);
            this.durability_service.FromNative(sample.durability_service, false);
            this.deadline.FromNative(sample.deadline, false);
            this.latency_budget.FromNative(sample.latency_budget, false);
            this.liveliness.FromNative(sample.liveliness, false);
            this.reliability.FromNative(sample.reliability, false);
            this.transport_priority.FromNative(sample.transport_priority, false);
            this.lifespan.FromNative(sample.lifespan, false);
            this.destination_order.FromNative(sample.destination_order, false);
            this.history.FromNative(sample.history, false);
            this.resource_limits.FromNative(sample.resource_limits, false);
            this.ownership.FromNative(sample.ownership, false);
            this.topic_data.FromNative(sample.topic_data, false);
            this.type_consistency.FromNative(sample.type_consistency, false);
            this.data_representation.FromNative(sample.data_representation, false);
        }

        /// <summary>
        /// Prepares every member in declaration order. The key and each policy receive both flags
        /// unchanged. name and type_name receive a bound of 255 together with allocateMemory, and
        /// allocatePointers is not passed to them.
        /// </summary>
        public void
        Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // The key gets the same two flags as the policies further down.
            this.key.Initialize(allocatePointers, allocateMemory);

            // Member 'name'
            this.name.Initialize(255, allocateMemory);

            // Member 'type_name'
            this.type_name.Initialize(255, allocateMemory);
            // The 255 bound given to name and type_name above is also used in ToNative and in
            // factory.CreateString(255) in TopicBuiltinTopicDataPlugin.CreateDynamicType. Those
            // three places must change together.
            this.durability.Initialize(allocatePointers, allocateMemory);
            this.durability_service.Initialize(allocatePointers, allocateMemory);
            this.deadline.Initialize(allocatePointers, allocateMemory);
            this.latency_budget.Initialize(allocatePointers, allocateMemory);
            this.liveliness.Initialize(allocatePointers, allocateMemory);
            this.reliability.Initialize(allocatePointers, allocateMemory);
            this.transport_priority.Initialize(allocatePointers, allocateMemory);
            this.lifespan.Initialize(allocatePointers, allocateMemory);
            this.destination_order.Initialize(allocatePointers, allocateMemory);
            this.history.Initialize(allocatePointers, allocateMemory);
            this.resource_limits.Initialize(allocatePointers, allocateMemory);
            this.ownership.Initialize(allocatePointers, allocateMemory);
            this.topic_data.Initialize(allocatePointers, allocateMemory);
            this.type_consistency.Initialize(allocatePointers, allocateMemory);
            this.data_representation.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies a managed sample into this native struct in declaration order. name and type_name
        /// are required, and a null one throws ArgumentNullException naming that member. Because
        /// work happens in order, a throw leaves the earlier members written. For example, with
        /// name set to "Square" and type_name null, key and name are converted, then the exception
        /// fires before durability is touched.
        /// </summary>
        public void
        ToNative(TopicBuiltinTopicData sample, bool keysOnly = false)
        {
            // The key is written before either string is checked, so even an immediate null-name
            // failure has already converted it.
            this.key.ToNative(sample.key, false);

            // Only null is rejected. An empty string passes this check and is written like any
            // other value.
            if (sample.name == null)
            {
                throw new System.ArgumentNullException("name", "Non-optional string name cannot be null.");
            }

            // Written with the same 255 bound used by Initialize and by the dynamic type's string
            // member. How a longer string is handled is left to NativeString.ToNative.
            this.name.ToNative(sample.name, 255);

            // Checked only after name has been written, so this throw leaves key and name
            // converted.
            if (sample.type_name == null)
            {
                throw new System.ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
            }

            this.type_name.ToNative(sample.type_name, 255);
            // From here each policy is converted by its own Unmanaged struct with false in place
            // of keysOnly, so the caller's keysOnly has no effect on any member.
            this.durability.ToNative(sample.durability, false);
            this.durability_service.ToNative(sample.durability_service, false);
            this.deadline.ToNative(sample.deadline, false);
            this.latency_budget.ToNative(sample.latency_budget, false);
            this.liveliness.ToNative(sample.liveliness, false);
            this.reliability.ToNative(sample.reliability, false);
            this.transport_priority.ToNative(sample.transport_priority, false);
            this.lifespan.ToNative(sample.lifespan, false);
            this.destination_order.ToNative(sample.destination_order, false);
            this.history.ToNative(sample.history, false);
            this.resource_limits.ToNative(sample.resource_limits, false);
            this.ownership.ToNative(sample.ownership, false);
            this.topic_data.ToNative(sample.topic_data, false);
            this.type_consistency.ToNative(sample.type_consistency, false);
            this.data_representation.ToNative(sample.data_representation, false);
        }
        #endregion
    }
    #endregion

    #region TopicBuiltinTopicDataPlugin

    /// <summary>
    /// Plugin for TopicBuiltinTopicData. It is typed on both the managed sample and
    /// TopicBuiltinTopicDataUnmanaged, and it gives its base class the managed type's global name
    /// together with the dynamic type built by CreateDynamicType.
    /// </summary>
    internal class
    TopicBuiltinTopicDataPlugin
    :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            TopicBuiltinTopicData,
            TopicBuiltinTopicDataUnmanaged
        >
    {
        /// <summary>
        /// Builds the dynamic type with isPublic false, so the type factory and every nested policy
        /// type come from the non-public side of the service environment.
        /// </summary>
        internal
        TopicBuiltinTopicDataPlugin()
        :
            base("global::DDSMonitoring.TopicBuiltinTopicData", false, CreateDynamicType(false))
        {
            // Do nothing
        }

        /// <summary>
        /// Builds the dynamic type description for the topic sample. The static new modifier hides
        /// a base-class member of the same name, so the unqualified call in the constructor binds
        /// to this method. isPublic picks the type factory and is forwarded unchanged to every
        /// nested GetDynamicTypeInternal call, so public and non-public descriptions are built from
        /// matching nested types.
        /// </summary>
        public static new Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true)
        {
            // Both factories come from the ServiceEnvironment singleton. Only the type factory
            // depends on isPublic; the support factory is the same either way.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The support factory is used only at the end, to pair the finished description with
            // the unmanaged struct.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // One StructMember per field of TopicBuiltinTopicDataUnmanaged, with the same names in
            // the same order, numbered 0 to 17. The three trailing boolean arguments are false for
            // every member. The key and policy types come from each policy's Support.Instance, and
            // the two strings are built here with a bound of 255.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    "key",
                    BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "name",
                    factory.CreateString(255),
                    1,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "type_name",
                    factory.CreateString(255),
                    2,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "durability",
                    DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    3,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "durability_service",
                    DurabilityServiceQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    4,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "deadline",
                    DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    5,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "latency_budget",
                    LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    6,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "liveliness",
                    LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    7,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "reliability",
                    ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    8,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "transport_priority",
                    TransportPriorityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    9,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "lifespan",
                    LifespanQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    10,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "destination_order",
                    DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    11,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "history",
                    HistoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    12,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "resource_limits",
                    ResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    13,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "ownership",
                    OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    14,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "topic_data",
                    TopicDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    15,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "type_consistency",
                    TypeConsistencyEnforcementQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    16,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "data_representation",
                    DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    17,
                    false,
                    false,
                    false
                ),
            };

            // Wraps the members in a struct named DDSMonitoring::TopicBuiltinTopicData with
            // Mutable extensibility, which under OMG XTypes identifies members by their numbers
            // rather than by position. CreateTypeWithAccessInfo then ties the description to
            // TopicBuiltinTopicDataUnmanaged through its generic argument.
            return supportFactory.CreateTypeWithAccessInfo<TopicBuiltinTopicDataUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName("DDSMonitoring::TopicBuiltinTopicData")
                        .AddMembers(members)
            );
        }
    }
    #endregion
    #endregion

    #region DataWriter

    #region PublicationBuiltinTopicDataUnmanaged

    /// <summary>
    /// Native-side mirror of a PublicationBuiltinTopicData sample, following the same four-method
    /// pattern as TopicBuiltinTopicDataUnmanaged. It has twenty-two fields: two keys, two strings
    /// and eighteen policies. The name string is topic_name here rather than name.
    /// </summary>
    public struct
    PublicationBuiltinTopicDataUnmanaged
    :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<PublicationBuiltinTopicData>
    {
        /// <summary>
        /// <para>
        /// Discovery-specific entity <see cref="BuiltinTopicKey_t"/> value of the associated builtin topic.
        /// </para>
        /// </summary>
        private BuiltinTopicKey_tUnmanaged key;

        /// <summary>
        /// <para>
        /// Discovery-specific entity <see cref="BuiltinTopicKey_t"/> value of the local or remote
        /// <see cref="Renlarex.Dds.Domain.DomainParticipant"/> that contains the associated builtin topic.
        /// </para>
        /// </summary>
        private BuiltinTopicKey_tUnmanaged participant_key;

        /// <summary>
        /// <para>
        /// The name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString topic_name;

        /// <summary>
        /// <para>
        /// The type name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString type_name;

        /// <summary>
        /// The policy fields start here. Compared with the topic struct, this list adds user_data,
        /// ownership_strength, presentation, partition, group_data and data_tags. It drops
        /// transport_priority, history and resource_limits.
        /// </summary>
        private DurabilityQosPolicyUnmanaged durability;

        private DurabilityServiceQosPolicyUnmanaged durability_service;

        private DeadlineQosPolicyUnmanaged deadline;

        private LatencyBudgetQosPolicyUnmanaged latency_budget;

        private LivelinessQosPolicyUnmanaged liveliness;

        private ReliabilityQosPolicyUnmanaged reliability;

        /// <summary>
        /// lifespan and durability_service are shared with the topic struct but do not appear in
        /// the subscription struct.
        /// </summary>
        private LifespanQosPolicyUnmanaged lifespan;

        /// <summary>
        /// user_data is also held by the subscription struct but not by the topic struct.
        /// </summary>
        private UserDataQosPolicyUnmanaged user_data;

        private OwnershipQosPolicyUnmanaged ownership;

        /// <summary>
        /// Present only in this struct among the three in this file.
        /// </summary>
        private OwnershipStrengthQosPolicyUnmanaged ownership_strength;

        private DestinationOrderQosPolicyUnmanaged destination_order;

        /// <summary>
        /// presentation, partition and group_data are held by this struct and the subscription
        /// struct, but not by the topic struct.
        /// </summary>
        private PresentationQosPolicyUnmanaged presentation;

        private PartitionQosPolicyUnmanaged partition;

        private TopicDataQosPolicyUnmanaged topic_data;

        private GroupDataQosPolicyUnmanaged group_data;

        private TypeConsistencyEnforcementQosPolicyUnmanaged type_consistency;

        private DataRepresentationQosPolicyUnmanaged data_representation;

        /// <summary>
        /// Last field, and also the last member handled by each of the four methods below.
        /// </summary>
        private DataTagQosPolicyUnmanaged data_tags;

        #region IUnmanagedSampleType implementation
        /// <summary>
        /// Same early return as the topic struct: with optionalsOnly true nothing is released. A
        /// false call reaches key, participant_key, both strings and all eighteen policies in
        /// declaration order.
        /// </summary>
        public void
        Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // optionalsOnly is false on every call from here down, so each nested struct does a
            // full teardown.
            this.key.Destroy(optionalsOnly);
            this.participant_key.Destroy(optionalsOnly);
            this.topic_name.Destroy();
            this.type_name.Destroy();
            this.durability.Destroy(optionalsOnly);
            this.durability_service.Destroy(optionalsOnly);
            this.deadline.Destroy(optionalsOnly);
            this.latency_budget.Destroy(optionalsOnly);
            this.liveliness.Destroy(optionalsOnly);
            this.reliability.Destroy(optionalsOnly);
            this.lifespan.Destroy(optionalsOnly);
            this.user_data.Destroy(optionalsOnly);
            this.ownership.Destroy(optionalsOnly);
            this.ownership_strength.Destroy(optionalsOnly);
            this.destination_order.Destroy(optionalsOnly);
            this.presentation.Destroy(optionalsOnly);
            this.partition.Destroy(optionalsOnly);
            this.topic_data.Destroy(optionalsOnly);
            this.group_data.Destroy(optionalsOnly);
            this.type_consistency.Destroy(optionalsOnly);
            this.data_representation.Destroy(optionalsOnly);
            this.data_tags.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fills the caller's PublicationBuiltinTopicData from native storage. Strings are assigned
        /// to sample.topic_name and sample.type_name, and each key and policy struct fills its
        /// matching sample member. keysOnly is not read, so both keys and every policy are
        /// converted on each call.
        /// </summary>
        public void
        FromNative(PublicationBuiltinTopicData sample, bool keysOnly = false)
        {
            // Both keys are read with false, like every nested member here.
            this.key.FromNative(sample.key, false);
            this.participant_key.FromNative(sample.participant_key, false);
            // The value NativeString.FromNative returns replaces the sample's previous topic_name.
            sample.topic_name = this.topic_name.FromNative();
            sample.type_name = this.type_name.FromNative();
            this.durability.FromNative(sample.durability, false);
            this.durability_service.FromNative(sample.durability_service, false);
            this.deadline.FromNative(sample.deadline, false);
            this.latency_budget.FromNative(sample.latency_budget, false);
            this.liveliness.FromNative(sample.liveliness, false);
            this.reliability.FromNative(sample.reliability, false);
            this.lifespan.FromNative(sample.lifespan, false);
            this.user_data.FromNative(sample.user_data, false);
            this.ownership.FromNative(sample.ownership, false);
            this.ownership_strength.FromNative(sample.ownership_strength, false);
            this.destination_order.FromNative(sample.destination_order, false);
            this.presentation.FromNative(sample.presentation, false);
            this.partition.FromNative(sample.partition, false);
            this.topic_data.FromNative(sample.topic_data, false);
            this.group_data.FromNative(sample.group_data, false);
            this.type_consistency.FromNative(sample.type_consistency, false);
            this.data_representation.FromNative(sample.data_representation, false);
            this.data_tags.FromNative(sample.data_tags, false);
        }

        /// <summary>
        /// Prepares all twenty-two members in declaration order. Keys and policies receive both
        /// flags. The two strings receive a bound of 255 and allocateMemory only.
        /// </summary>
        public void
        Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // participant_key is set up exactly like key, since both are
            // BuiltinTopicKey_tUnmanaged.
            this.key.Initialize(allocatePointers, allocateMemory);
            this.participant_key.Initialize(allocatePointers, allocateMemory);

            // Member 'topic_name'
            this.topic_name.Initialize(255, allocateMemory);

            // Member 'type_name'
            this.type_name.Initialize(255, allocateMemory);
            // The 255 bounds given above match CreateString(255) for topic_name and type_name in
            // PublicationBuiltinTopicDataPlugin.CreateDynamicType, and the bound used in ToNative.
            this.durability.Initialize(allocatePointers, allocateMemory);
            this.durability_service.Initialize(allocatePointers, allocateMemory);
            this.deadline.Initialize(allocatePointers, allocateMemory);
            this.latency_budget.Initialize(allocatePointers, allocateMemory);
            this.liveliness.Initialize(allocatePointers, allocateMemory);
            this.reliability.Initialize(allocatePointers, allocateMemory);
            this.lifespan.Initialize(allocatePointers, allocateMemory);
            this.user_data.Initialize(allocatePointers, allocateMemory);
            this.ownership.Initialize(allocatePointers, allocateMemory);
            this.ownership_strength.Initialize(allocatePointers, allocateMemory);
            this.destination_order.Initialize(allocatePointers, allocateMemory);
            this.presentation.Initialize(allocatePointers, allocateMemory);
            this.partition.Initialize(allocatePointers, allocateMemory);
            this.topic_data.Initialize(allocatePointers, allocateMemory);
            this.group_data.Initialize(allocatePointers, allocateMemory);
            this.type_consistency.Initialize(allocatePointers, allocateMemory);
            this.data_representation.Initialize(allocatePointers, allocateMemory);
            this.data_tags.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Converts both keys, then checks and writes the two strings, then the policies. A null
        /// topic_name or type_name throws ArgumentNullException. By then key and participant_key
        /// are already written, so the struct is left partly filled and no policy has been touched.
        /// </summary>
        public void
        ToNative(PublicationBuiltinTopicData sample, bool keysOnly = false)
        {
            // Keys are written before any validation, so they are converted even when the call
            // later throws.
            this.key.ToNative(sample.key, false);
            this.participant_key.ToNative(sample.participant_key, false);

            // Only null is rejected. An empty topic_name passes and is written with the 255 bound.
            if (sample.topic_name == null)
            {
                throw new System.ArgumentNullException("topic_name", "Non-optional string topic_name cannot be null.");
            }

            this.topic_name.ToNative(sample.topic_name, 255);

            // Reached only after topic_name has been written, so a throw here leaves both keys and
            // topic_name converted.
            if (sample.type_name == null)
            {
                throw new System.ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
            }

            this.type_name.ToNative(sample.type_name, 255);
            // Policies follow in declaration order, each passed false for keysOnly, so the
            // caller's keysOnly changes nothing.
            this.durability.ToNative(sample.durability, false);
            this.durability_service.ToNative(sample.durability_service, false);
            this.deadline.ToNative(sample.deadline, false);
            this.latency_budget.ToNative(sample.latency_budget, false);
            this.liveliness.ToNative(sample.liveliness, false);
            this.reliability.ToNative(sample.reliability, false);
            this.lifespan.ToNative(sample.lifespan, false);
            this.user_data.ToNative(sample.user_data, false);
            this.ownership.ToNative(sample.ownership, false);
            this.ownership_strength.ToNative(sample.ownership_strength, false);
            this.destination_order.ToNative(sample.destination_order, false);
            this.presentation.ToNative(sample.presentation, false);
            this.partition.ToNative(sample.partition, false);
            this.topic_data.ToNative(sample.topic_data, false);
            this.group_data.ToNative(sample.group_data, false);
            this.type_consistency.ToNative(sample.type_consistency, false);
            this.data_representation.ToNative(sample.data_representation, false);
            this.data_tags.ToNative(sample.data_tags, false);
        }
        #endregion
    }
    #endregion

    #region PublicationBuiltinTopicDataPlugin

    /// <summary>
    /// Plugin for PublicationBuiltinTopicData, built the same way as TopicBuiltinTopicDataPlugin
    /// but paired with PublicationBuiltinTopicDataUnmanaged.
    /// </summary>
    internal class
    PublicationBuiltinTopicDataPlugin
    :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            PublicationBuiltinTopicData,
            PublicationBuiltinTopicDataUnmanaged
        >
    {
        /// <summary>
        /// Like the topic plugin, passes the non-public dynamic type built by
        /// CreateDynamicType(false) to the base class.
        /// </summary>
        internal
        PublicationBuiltinTopicDataPlugin()
        :
            base("global::DDSMonitoring.PublicationBuiltinTopicData", false, CreateDynamicType(false))
        {
            // Do nothing
        }

        /// <summary>
        /// Builds the description of the publication sample. isPublic chooses the type factory and
        /// is forwarded to every nested Support call, including the two calls that give key and
        /// participant_key the same BuiltinTopicKey_t type.
        /// </summary>
        public static new Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true)
        {
            // Same factory lookup as the topic plugin: the type factory follows isPublic, the
            // support factory does not.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Twenty-two members, named after the fields of PublicationBuiltinTopicDataUnmanaged,
            // each with its three boolean arguments false. topic_name and type_name are strings
            // bounded at 255, and every other member takes its type from the matching Support
            // singleton.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    "key",
                    BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "participant_key",
                    BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "topic_name",
                    factory.CreateString(255),
                    2,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "type_name",
                    factory.CreateString(255),
                    3,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "durability",
                    DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    4,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "durability_service",
                    DurabilityServiceQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    5,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "deadline",
                    DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    6,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "latency_budget",
                    LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    7,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "liveliness",
                    LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    8,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "reliability",
                    ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    9,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "lifespan",
                    LifespanQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    10,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "user_data",
                    UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    11,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "ownership",
                    OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    12,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "ownership_strength",
                    OwnershipStrengthQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    13,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "destination_order",
                    DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    14,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "presentation",
                    PresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    15,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "partition",
                    PartitionQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    16,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "topic_data",
                    TopicDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    17,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "group_data",
                    GroupDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    18,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "type_consistency",
                    TypeConsistencyEnforcementQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    19,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "data_representation",
                    DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    21,
                    false,
                    false,
                    false
                ),
                new Renlarex.Types.Dynamic.StructMember(
                    "data_tags",
                    DataTagQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    20,
                    false,
                    false,
                    false
                ),
            };

            // Wraps the members in a mutable struct named
            // DDSMonitoring::PublicationBuiltinTopicData and ties it to
            // PublicationBuiltinTopicDataUnmanaged through CreateTypeWithAccessInfo.
            return supportFactory.CreateTypeWithAccessInfo<PublicationBuiltinTopicDataUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName("DDSMonitoring::PublicationBuiltinTopicData")
                        .AddMembers(members)
            );
        }
    }
    #endregion
    #endregion

    #region DataReader

    #region SubscriptionBuiltinTopicDataUnmanaged

    /// <summary>
    /// Native-side mirror of a SubscriptionBuiltinTopicData sample, using the same four-method
    /// pattern. It has twenty fields: two keys, two strings and sixteen policies. time_based_filter
    /// appears only here. durability_service, lifespan, ownership_strength, transport_priority,
    /// history and resource_limits do not appear.
    /// </summary>
    public struct
    SubscriptionBuiltinTopicDataUnmanaged
    :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<SubscriptionBuiltinTopicData>
    {
        /// <summary>
        /// <para>
        /// Discovery-specific entity <see cref="BuiltinTopicKey_t"/> value of the associated builtin topic.
        /// </para>
        /// </summary>
        private BuiltinTopicKey_tUnmanaged key;

        /// <summary>
        /// <para>
        /// Discovery-specific entity <see cref="BuiltinTopicKey_t"/> value of the local or remote
        /// <see cref="Renlarex.Dds.Domain.DomainParticipant"/> that contains the associated builtin topic.
        /// </para>
        /// </summary>
        private BuiltinTopicKey_tUnmanaged participant_key;

        /// <summary>
        /// <para>
        /// The name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString topic_name;

        /// <summary>
        /// <para>
        /// The type name of this topic.
        /// </para>
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString type_name;

        /// <summary>
        /// <para>
        /// The specific <see cref="DurabilityQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private DurabilityQosPolicyUnmanaged durability;

        /// <summary>
        /// <para>
        /// The specific <see cref="DeadlineQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private DeadlineQosPolicyUnmanaged deadline;

        /// <summary>
        /// <para>
        /// The specific <see cref="LatencyBudgetQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private LatencyBudgetQosPolicyUnmanaged latency_budget;

        /// <summary>
        /// <para>
        /// The specific <see cref="LivelinessQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private LivelinessQosPolicyUnmanaged liveliness;

        /// <summary>
        /// <para>
        /// The specific <see cref="ReliabilityQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private ReliabilityQosPolicyUnmanaged reliability;

        /// <summary>
        /// <para>
        /// The specific <see cref="OwnershipQosPolicy"/> used by the remotely discovered <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private OwnershipQosPolicyUnmanaged ownership;

        /// <summary>
        /// <para>
        /// The specific <see cref="DestinationOrderQosPolicy"/> used by the remotely discovered
        /// <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private DestinationOrderQosPolicyUnmanaged destination_order;

        /// <summary>
        /// Also held by the publication struct, not by the topic struct; it is converted like every
        /// other policy.
        /// </summary>
        private UserDataQosPolicyUnmanaged user_data;

        /// <summary>
        /// <para>
        /// The sepcific <see cref="TimeBasedFilterQosPolicy"/> used by the remotely discovered
        /// <see cref="DataReader"/>.
        /// </para>
        /// </summary>
        private TimeBasedFilterQosPolicyUnmanaged time_based_filter;

        /// <summary>
        /// presentation, partition and group_data match the publication struct's fields of the same
        /// names.
        /// </summary>
        private PresentationQosPolicyUnmanaged presentation;

        private PartitionQosPolicyUnmanaged partition;

        /// <summary>
        /// topic_data and group_data are converted by their own Unmanaged types like the rest.
        /// </summary>
        private TopicDataQosPolicyUnmanaged topic_data;

        private GroupDataQosPolicyUnmanaged group_data;

        private TypeConsistencyEnforcementQosPolicyUnmanaged type_consistency;

        private DataRepresentationQosPolicyUnmanaged data_representation;

        /// <summary>
        /// Last field, and the last member handled in each of the four methods below.
        /// </summary>
        private DataTagQosPolicyUnmanaged data_tags;

        #region IUnmanagedSampleType implementation
        /// <summary>
        /// Returns at once when optionalsOnly is true. Otherwise it tears down both keys, both
        /// strings and all sixteen policies in declaration order, forwarding a false flag to each
        /// nested struct.
        /// </summary>
        public void
        Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // From here optionalsOnly is always false.
            this.key.Destroy(optionalsOnly);
            this.participant_key.Destroy(optionalsOnly);
            this.topic_name.Destroy();
            this.type_name.Destroy();
            this.durability.Destroy(optionalsOnly);
            this.deadline.Destroy(optionalsOnly);
            this.latency_budget.Destroy(optionalsOnly);
            this.liveliness.Destroy(optionalsOnly);
            this.reliability.Destroy(optionalsOnly);
            this.ownership.Destroy(optionalsOnly);
            this.destination_order.Destroy(optionalsOnly);
            this.user_data.Destroy(optionalsOnly);
            this.time_based_filter.Destroy(optionalsOnly);
            this.presentation.Destroy(optionalsOnly);
            this.partition.Destroy(optionalsOnly);
            this.topic_data.Destroy(optionalsOnly);
            this.group_data.Destroy(optionalsOnly);
            this.type_consistency.Destroy(optionalsOnly);
            this.data_representation.Destroy(optionalsOnly);
            this.data_tags.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fills the caller's SubscriptionBuiltinTopicData from native storage. The two strings are
        /// assigned, and each key and policy struct is handed its matching sample member. keysOnly
        /// is not read, so every member is converted.
        /// </summary>
        public void
        FromNative(SubscriptionBuiltinTopicData sample, bool keysOnly = false)
        {
            // Keys come first and are read with false, as every nested member is.
            this.key.FromNative(sample.key, false);
            this.participant_key.FromNative(sample.participant_key, false);
            // The value NativeString.FromNative returns replaces the sample's previous topic_name.
            sample.topic_name = this.topic_name.FromNative();
            sample.type_name = this.type_name.FromNative();
            this.durability.FromNative(sample.durability, false);
            this.deadline.FromNative(sample.deadline, false);
            this.latency_budget.FromNative(sample.latency_budget, false);
            this.liveliness.FromNative(sample.liveliness, false);
            this.reliability.FromNative(sample.reliability, false);
            this.ownership.FromNative(sample.ownership, false);
            this.destination_order.FromNative(sample.destination_order, false);
            this.user_data.FromNative(sample.user_data, false);
            // time_based_filter is converted between user_data and presentation, its place in the
            // field list.
            this.time_based_filter.FromNative(sample.time_based_filter, false);
            this.presentation.FromNative(sample.presentation, false);
            this.partition.FromNative(sample.partition, false);
            this.topic_data.FromNative(sample.topic_data, false);
            this.group_data.FromNative(sample.group_data, false);
            this.type_consistency.FromNative(sample.type_consistency, false);
            this.data_representation.FromNative(sample.data_representation, false);
            this.data_tags.FromNative(sample.data_tags, false);
        }

        /// <summary>
        /// Same shape as the publication Initialize. Keys and policies get both flags, while the
        /// strings get a 255 bound and allocateMemory only.
        /// </summary>
        public void
        Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Both keys receive the same pair of flags.
            this.key.Initialize(allocatePointers, allocateMemory);
            this.participant_key.Initialize(allocatePointers, allocateMemory);

            // Member 'topic_name'
            this.topic_name.Initialize(255, allocateMemory);

            // Member 'type_name'
            this.type_name.Initialize(255, allocateMemory);
            // The 255 bounds given to topic_name and type_name above must agree with the bound
            // ToNative uses when writing them.
            this.durability.Initialize(allocatePointers, allocateMemory);
            this.deadline.Initialize(allocatePointers, allocateMemory);
            this.latency_budget.Initialize(allocatePointers, allocateMemory);
            this.liveliness.Initialize(allocatePointers, allocateMemory);
            this.reliability.Initialize(allocatePointers, allocateMemory);
            this.ownership.Initialize(allocatePointers, allocateMemory);
            this.destination_order.Initialize(allocatePointers, allocateMemory);
            this.user_data.Initialize(allocatePointers, allocateMemory);
            this.time_based_filter.Initialize(allocatePointers, allocateMemory);
            this.presentation.Initialize(allocatePointers, allocateMemory);
            this.partition.Initialize(allocatePointers, allocateMemory);
            this.topic_data.Initialize(allocatePointers, allocateMemory);
            this.group_data.Initialize(allocatePointers, allocateMemory);
            this.type_consistency.Initialize(allocatePointers, allocateMemory);
            this.data_representation.Initialize(allocatePointers, allocateMemory);
            this.data_tags.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Writes both keys before validating the strings. A null topic_name throws with the keys
        /// already converted. A null type_name throws with the keys and topic_name converted. In
        /// either case no policy has been written.
        /// </summary>
        public void
        ToNative(SubscriptionBuiltinTopicData sample, bool keysOnly = false)
        {
            // Keys are converted first, before any check can throw.
            this.key.ToNative(sample.key, false);
            this.participant_key.ToNative(sample.participant_key, false);

            // Only null is rejected; an empty string is accepted and written.
            if (sample.topic_name == null)
            {
                throw new System.ArgumentNullException("topic_name", "Non-optional string topic_name cannot be null.");
            }

            // Written with the same 255 bound that Initialize uses.
            this.topic_name.ToNative(sample.topic_name, 255);

            if (sample.type_name == null)
            {
                throw new System.ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
            }

            this.type_name.ToNative(sample.type_name, 255);
            // Policies follow in declaration order, each passed false for keysOnly, so the
            // caller's keysOnly has no effect.
            this.durability.ToNative(sample.durability, false);
            this.deadline.ToNative(sample.deadline, false);
            this.latency_budget.ToNative(sample.latency_budget, false);
            this.liveliness.ToNative(sample.liveliness, false);
            this.reliability.ToNative(sample.reliability, false);
            this.ownership.ToNative(sample.ownership, false);
            this.destination_order.ToNative(sample.destination_order, false);
            this.user_data.ToNative(sample.user_data, false);
            // time_based_filter is written in the same position it holds in FromNative, Initialize
            // and Destroy.
            this.time_based_filter.ToNative(sample.time_based_filter, false);
            this.presentation.ToNative(sample.presentation, false);
            this.partition.ToNative(sample.partition, false);
            this.topic_data.ToNative(sample.topic_data, false);
            this.group_data.ToNative(sample.group_data, false);
            this.type_consistency.ToNative(sample.type_consistency, false);
            this.data_representation.ToNative(sample.data_representation, false);
            this.data_tags.ToNative(sample.data_tags, false);
        }
        #endregion
    }
    #endregion
    #endregion
}
