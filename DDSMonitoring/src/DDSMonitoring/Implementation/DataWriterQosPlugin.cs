/*
 * Converts a DataWriterQos between its managed form and a native layout for the Renlarex
 * interpreted type plugin, and describes that type to the type system. DataWriterQosUnmanaged
 * holds one native struct per QoS policy, 32 in all. Each of its four operations (Initialize,
 * ToNative, FromNative and Destroy) forwards to the matching call on every policy field in one
 * fixed order, so the work for the whole QoS is the sum of the per-policy work.
 * DataWriterQosPlugin passes the managed type name and a dynamic type description to its
 * InterpretedTypePlugin base. CreateDynamicType builds that description from each policy's Support
 * singleton and the factories of ServiceEnvironment.Instance, reading them at construction time.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// native TopicType of <c> DataWriterQos </c>
    /// </summary>
    #pragma warning disable 1591
    public struct DataWriterQosUnmanaged :
        INativeTopicType<DataWriterQos>
    {
        // Code generated for DataWriterQos struct
        private DurabilityQosPolicyUnmanaged durability;
        /// <summary>
        /// Fields are declared in the same order as the structMembers array in CreateDynamicType,
        /// which is not the order of member ids. For example, data_representation and data_tags sit
        /// before writer_resource_limits here, although their ids are 30 and 29 and its id is 15.
        /// </summary>
        private DurabilityServiceQosPolicyUnmanaged durability_service;
        private DeadlineQosPolicyUnmanaged deadline;
        private LatencyBudgetQosPolicyUnmanaged latency_budget;
        private LivelinessQosPolicyUnmanaged liveliness;
        private ReliabilityQosPolicyUnmanaged reliability;
        private DestinationOrderQosPolicyUnmanaged destination_order;
        private HistoryQosPolicyUnmanaged history;
        private ResourceLimitsQosPolicyUnmanaged resource_limits;
        private TransportPriorityQosPolicyUnmanaged transport_priority;
        private LifespanQosPolicyUnmanaged lifespan;
        private UserDataQosPolicyUnmanaged user_data;
        private OwnershipQosPolicyUnmanaged ownership;
        private OwnershipStrengthQosPolicyUnmanaged ownership_strength;
        private WriterDataLifecycleQosPolicyUnmanaged writer_data_lifecycle;
        /// <summary>
        /// Declared between the members with ids 14 and 15, although its own member id is 30.
        /// </summary>
        private DataRepresentationQosPolicyUnmanaged data_representation;
        /// <summary>
        /// Member id 29, declared right after data_representation (id 30), so ids run downward at
        /// this point of the layout.
        /// </summary>
        private DataTagQosPolicyUnmanaged data_tags;
        /// <summary>
        /// Id numbering resumes at 15 here and rises by one per field in layout order, up to
        /// publication_name at 26.
        /// </summary>
        private DataWriterResourceLimitsQosPolicyUnmanaged writer_resource_limits;
        private DataWriterProtocolQosPolicyUnmanaged protocol;
        private TransportSelectionQosPolicyUnmanaged transport_selection;
        private TransportUnicastQosPolicyUnmanaged unicast;
        private TransportEncapsulationQosPolicyUnmanaged encapsulation;
        private PublishModeQosPolicyUnmanaged publish_mode;
        private PropertyQosPolicyUnmanaged property;
        private ServiceQosPolicyUnmanaged service;
        private BatchQosPolicyUnmanaged batch;
        private MultiChannelQosPolicyUnmanaged multi_channel;
        private AvailabilityQosPolicyUnmanaged availability;
        /// <summary>
        /// Uses the general EntityName policy type rather than a writer-specific one; its member id
        /// is 26.
        /// </summary>
        private EntityNameQosPolicyUnmanaged publication_name;
        /// <summary>
        /// Member id 28; id 27 belongs to type_support, which is declared two fields later.
        /// </summary>
        private TopicQueryDispatchQosPolicyUnmanaged topic_query;
        /// <summary>
        /// Member id 31, the highest in the type; its native form holds a shmem_ref_settings struct
        /// whose two flags are stored as bytes.
        /// </summary>
        private DataWriterTransferModeQosPolicyUnmanaged transfer_mode;
        /// <summary>
        /// Last field in the layout, but its member id is 27.
        /// </summary>
        private TypeSupportQosPolicyUnmanaged type_support;

        #pragma warning restore 1591

        /// <summary>
        /// Destroy the native type
        /// </summary>
        /// <param name="optionalsOnly">
        /// if true, deallocate only optional members, nothing otherwise
        /// </param>
        public void Destroy(bool optionalsOnly)
        {
            // In optionals-only mode this struct releases nothing and stops before any nested
            // call, so no policy field ever receives optionalsOnly as true from here.
            if(optionalsOnly)
            {
                // Returning here skips all 32 nested Destroy calls below.
                return;
            }
            // Code generated for DataWriterQos struct
            durability.Destroy(optionalsOnly);
            // optionalsOnly is known to be false by this point, so each policy is asked for a full
            // release, in field declaration order and the same order Initialize uses.
            durability_service.Destroy(optionalsOnly);
            deadline.Destroy(optionalsOnly);
            latency_budget.Destroy(optionalsOnly);
            liveliness.Destroy(optionalsOnly);
            reliability.Destroy(optionalsOnly);
            destination_order.Destroy(optionalsOnly);
            history.Destroy(optionalsOnly);
            resource_limits.Destroy(optionalsOnly);
            transport_priority.Destroy(optionalsOnly);
            lifespan.Destroy(optionalsOnly);
            user_data.Destroy(optionalsOnly);
            ownership.Destroy(optionalsOnly);
            ownership_strength.Destroy(optionalsOnly);
            writer_data_lifecycle.Destroy(optionalsOnly);
            data_representation.Destroy(optionalsOnly);
            data_tags.Destroy(optionalsOnly);
            writer_resource_limits.Destroy(optionalsOnly);
            protocol.Destroy(optionalsOnly);
            transport_selection.Destroy(optionalsOnly);
            unicast.Destroy(optionalsOnly);
            encapsulation.Destroy(optionalsOnly);
            publish_mode.Destroy(optionalsOnly);
            property.Destroy(optionalsOnly);
            service.Destroy(optionalsOnly);
            batch.Destroy(optionalsOnly);
            multi_channel.Destroy(optionalsOnly);
            availability.Destroy(optionalsOnly);
            publication_name.Destroy(optionalsOnly);
            topic_query.Destroy(optionalsOnly);
            transfer_mode.Destroy(optionalsOnly);
            // type_support is released last, matching its last place in the layout; release order
            // follows declaration order, not member id order.
            type_support.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copy from the native to the cs sample
        /// </summary>
        /// <param name="sample">
        /// Cs sample that we want to copy into
        /// </param>
        /// <param name="keysOnly">
        /// if true, copy only the key only, all the fields otherwise
        /// </param>
        public void FromNative(DataWriterQos sample, bool keysOnly = false)
        {
            // Code generated for DataWriterQos struct
            durability.FromNative(sample.durability, false);
            // keysOnly is never read: every nested call, including the durability call just above,
            // passes false, so a key-only request still copies every policy. sample is
            // dereferenced before any copy, so it must not be null. The method never assigns new
            // objects to sample's members; each nested FromNative is handed the member that sample
            // already holds.
            durability_service.FromNative(sample.durability_service, false);
            deadline.FromNative(sample.deadline, false);
            latency_budget.FromNative(sample.latency_budget, false);
            liveliness.FromNative(sample.liveliness, false);
            reliability.FromNative(sample.reliability, false);
            destination_order.FromNative(sample.destination_order, false);
            history.FromNative(sample.history, false);
            resource_limits.FromNative(sample.resource_limits, false);
            transport_priority.FromNative(sample.transport_priority, false);
            lifespan.FromNative(sample.lifespan, false);
            // Copying user_data is left entirely to UserDataQosPolicyUnmanaged; no size or limit
            // is checked at this level.
            user_data.FromNative(sample.user_data, false);
            ownership.FromNative(sample.ownership, false);
            ownership_strength.FromNative(sample.ownership_strength, false);
            writer_data_lifecycle.FromNative(sample.writer_data_lifecycle, false);
            data_representation.FromNative(sample.data_representation, false);
            data_tags.FromNative(sample.data_tags, false);
            // writer_resource_limits has the writer-specific type described by
            // DataWriterResourceLimitsQosPolicyPlugin, separate from the resource_limits policy
            // copied above.
            writer_resource_limits.FromNative(sample.writer_resource_limits, false);
            protocol.FromNative(sample.protocol, false);
            transport_selection.FromNative(sample.transport_selection, false);
            unicast.FromNative(sample.unicast, false);
            encapsulation.FromNative(sample.encapsulation, false);
            publish_mode.FromNative(sample.publish_mode, false);
            property.FromNative(sample.property, false);
            service.FromNative(sample.service, false);
            batch.FromNative(sample.batch, false);
            multi_channel.FromNative(sample.multi_channel, false);
            availability.FromNative(sample.availability, false);
            publication_name.FromNative(sample.publication_name, false);
            topic_query.FromNative(sample.topic_query, false);
            // transfer_mode reaches shmem_ref_settings, whose FromNative turns each byte flag into
            // a bool with Convert.ToBoolean, so any nonzero byte reads as true; a stored 2 becomes
            // true and 0 becomes false.
            transfer_mode.FromNative(sample.transfer_mode, false);
            type_support.FromNative(sample.type_support, false);
        }

        /// <summary>
        /// Allocate the pointers and memory in the native type
        /// </summary>
        /// <param name="allocatePointers">
        /// if true, allocate the pointers in the native type, do nothing otherwise
        /// </param>
        /// <param name="allocateMemory">
        /// if true, allocate the memory in the native type, do nothing otherwise
        /// </param>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Code generated for DataWriterQos struct
            durability.Initialize(allocatePointers, allocateMemory);
            // Both flags are forwarded unchanged to every field, in the same order Destroy uses.
            // With the defaults (true, true), every policy is asked to allocate both pointers and
            // memory, and what that means is decided by each policy's own Initialize.
            durability_service.Initialize(allocatePointers, allocateMemory);
            deadline.Initialize(allocatePointers, allocateMemory);
            latency_budget.Initialize(allocatePointers, allocateMemory);
            liveliness.Initialize(allocatePointers, allocateMemory);
            reliability.Initialize(allocatePointers, allocateMemory);
            destination_order.Initialize(allocatePointers, allocateMemory);
            history.Initialize(allocatePointers, allocateMemory);
            resource_limits.Initialize(allocatePointers, allocateMemory);
            transport_priority.Initialize(allocatePointers, allocateMemory);
            lifespan.Initialize(allocatePointers, allocateMemory);
            user_data.Initialize(allocatePointers, allocateMemory);
            ownership.Initialize(allocatePointers, allocateMemory);
            ownership_strength.Initialize(allocatePointers, allocateMemory);
            writer_data_lifecycle.Initialize(allocatePointers, allocateMemory);
            data_representation.Initialize(allocatePointers, allocateMemory);
            data_tags.Initialize(allocatePointers, allocateMemory);
            writer_resource_limits.Initialize(allocatePointers, allocateMemory);
            protocol.Initialize(allocatePointers, allocateMemory);
            transport_selection.Initialize(allocatePointers, allocateMemory);
            unicast.Initialize(allocatePointers, allocateMemory);
            // encapsulation's Initialize ignores allocatePointers. It sets up a sequence of
            // TransportEncapsulationSettings_t with both size arguments 4 and passes only
            // allocateMemory through.
            encapsulation.Initialize(allocatePointers, allocateMemory);
            publish_mode.Initialize(allocatePointers, allocateMemory);
            property.Initialize(allocatePointers, allocateMemory);
            service.Initialize(allocatePointers, allocateMemory);
            batch.Initialize(allocatePointers, allocateMemory);
            multi_channel.Initialize(allocatePointers, allocateMemory);
            availability.Initialize(allocatePointers, allocateMemory);
            publication_name.Initialize(allocatePointers, allocateMemory);
            topic_query.Initialize(allocatePointers, allocateMemory);
            transfer_mode.Initialize(allocatePointers, allocateMemory);
            // type_support is initialized last, matching its place in the layout and in Destroy.
            type_support.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copy from the cs sample to the native
        /// </summary>
        /// <param name="sample">
        /// Sample that we want to copy into native
        /// </param>
        /// <param name="keysOnly">
        /// if true, copy only the keys, all the fields otherwise
        /// </param>
        public void ToNative(DataWriterQos sample, bool keysOnly = false)
        {
            // Code generated for DataWriterQos struct
            durability.ToNative(sample.durability, false);
            // As in FromNative, keysOnly is ignored and each nested call passes false, so
            // converting a sample always writes every policy into the native fields. Reading
            // sample's members first means sample must not be null.
            durability_service.ToNative(sample.durability_service, false);
            deadline.ToNative(sample.deadline, false);
            latency_budget.ToNative(sample.latency_budget, false);
            liveliness.ToNative(sample.liveliness, false);
            reliability.ToNative(sample.reliability, false);
            destination_order.ToNative(sample.destination_order, false);
            history.ToNative(sample.history, false);
            resource_limits.ToNative(sample.resource_limits, false);
            transport_priority.ToNative(sample.transport_priority, false);
            // Each policy's ToNative writes into the native field already held by this struct, so
            // the struct should have gone through Initialize before conversion.
            lifespan.ToNative(sample.lifespan, false);
            user_data.ToNative(sample.user_data, false);
            ownership.ToNative(sample.ownership, false);
            ownership_strength.ToNative(sample.ownership_strength, false);
            writer_data_lifecycle.ToNative(sample.writer_data_lifecycle, false);
            data_representation.ToNative(sample.data_representation, false);
            data_tags.ToNative(sample.data_tags, false);
            writer_resource_limits.ToNative(sample.writer_resource_limits, false);
            protocol.ToNative(sample.protocol, false);
            transport_selection.ToNative(sample.transport_selection, false);
            unicast.ToNative(sample.unicast, false);
            encapsulation.ToNative(sample.encapsulation, false);
            publish_mode.ToNative(sample.publish_mode, false);
            property.ToNative(sample.property, false);
            service.ToNative(sample.service, false);
            batch.ToNative(sample.batch, false);
            multi_channel.ToNative(sample.multi_channel, false);
            availability.ToNative(sample.availability, false);
            publication_name.ToNative(sample.publication_name, false);
            topic_query.ToNative(sample.topic_query, false);
            // Inside transfer_mode, each bool flag is stored with Convert.ToByte, which gives 1
            // for true and 0 for false.
            transfer_mode.ToNative(sample.transfer_mode, false);
            type_support.ToNative(sample.type_support, false);
        }
    }

    /// <summary>
    /// Pairs the managed DataWriterQos with DataWriterQosUnmanaged as the two type arguments of
    /// InterpretedTypePlugin, which ties the base class to this struct's native layout and its four
    /// conversion methods.
    /// </summary>
    internal class DataWriterQosPlugin :
        InterpretedTypePlugin<
            DataWriterQos,
            DataWriterQosUnmanaged>
    {
        /// <summary>
        /// Builds the non-public description (CreateDynamicType(false)) while the base constructor
        /// arguments are evaluated, so every nested policy Support singleton is used at
        /// construction. The first argument is the C#-qualified type name, unlike the scoped name
        /// given to the dynamic type.
        /// </summary>
        internal DataWriterQosPlugin() :
            base(
                "global::DDSMonitoring.DataWriterQos",
                false,
                CreateDynamicType(false))
        {
            // Code generated for QoS TopicType <DataWriterQos>
        }
        /// <summary>
        /// Builds the description on each call. isPublic selects the type factory and is passed to
        /// every nested policy, so the whole member tree is requested with the same setting.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // ServiceEnvironment.Instance is read on every call, so it must be usable before any
            // plugin instance is constructed.
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The TypeSupportFactory is not chosen by isPublic; the same one wraps both public and
            // non-public descriptions.
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The size 32 must equal the number of initializers, or C# rejects the array. Array
            // order matches the field order of DataWriterQosUnmanaged, while the third constructor
            // argument is the member id. Ids 0 to 31 are each used exactly once, but out of
            // sequence: 30 and 29 follow 14, and 28, 31 and 27 close the list.
            StructMember[] structMembers = new StructMember[32]{
                  new StructMember(
                      "durability",
                      DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      0,
                      false,
                      false,
                      false),
                  new StructMember(
                      "durability_service",
                      DurabilityServiceQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      1,
                      false,
                      false,
                      false),
                  new StructMember(
                      "deadline",
                      DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      2,
                      false,
                      false,
                      false),
                  new StructMember(
                      "latency_budget",
                      LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      3,
                      false,
                      false,
                      false),
                  new StructMember(
                      "liveliness",
                      LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      4,
                      false,
                      false,
                      false),
                  new StructMember(
                      "reliability",
                      ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      5,
                      false,
                      false,
                      false),
                  new StructMember(
                      "destination_order",
                      DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      6,
                      false,
                      false,
                      false),
                  new StructMember(
                      "history",
                      HistoryQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      7,
                      false,
                      false,
                      false),
                  new StructMember(
                      "resource_limits",
                      ResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      8,
                      false,
                      false,
                      false),
                  new StructMember(
                      "transport_priority",
                      TransportPriorityQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      9,
                      false,
                      false,
                      false),
                  new StructMember(
                      "lifespan",
                      LifespanQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      10,
                      false,
                      false,
                      false),
                  new StructMember(
                      "user_data",
                      UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      11,
                      false,
                      false,
                      false),
                  new StructMember(
                      "ownership",
                      OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      12,
                      false,
                      false,
                      false),
                  new StructMember(
                      "ownership_strength",
                      OwnershipStrengthQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      13,
                      false,
                      false,
                      false),
                  new StructMember(
                      "writer_data_lifecycle",
                      WriterDataLifecycleQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      14,
                      false,
                      false,
                      false),
                  new StructMember(
                      "data_representation",
                      DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      30,
                      false,
                      false,
                      false),
                  new StructMember(
                      "data_tags",
                      DataTagQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      29,
                      false,
                      false,
                      false),
                  new StructMember(
                      "writer_resource_limits",
                      DataWriterResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      15,
                      false,
                      false,
                      false),
                  new StructMember(
                      "protocol",
                      DataWriterProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      16,
                      false,
                      false,
                      false),
                  new StructMember(
                      "transport_selection",
                      TransportSelectionQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      17,
                      false,
                      false,
                      false),
                  new StructMember(
                      "unicast",
                      TransportUnicastQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      18,
                      false,
                      false,
                      false),
                  new StructMember(
                      "encapsulation",
                      TransportEncapsulationQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      19,
                      false,
                      false,
                      false),
                  new StructMember(
                      "publish_mode",
                      PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      20,
                      false,
                      false,
                      false),
                  new StructMember(
                      "property",
                      PropertyQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      21,
                      false,
                      false,
                      false),
                  new StructMember(
                      "service",
                      ServiceQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      22,
                      false,
                      false,
                      false),
                  new StructMember(
                      "batch",
                      BatchQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      23,
                      false,
                      false,
                      false),
                  new StructMember(
                      "multi_channel",
                      MultiChannelQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      24,
                      false,
                      false,
                      false),
                  new StructMember(
                      "availability",
                      AvailabilityQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      25,
                      false,
                      false,
                      false),
                  new StructMember(
                      "publication_name",
                      EntityNameQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      26,
                      false,
                      false,
                      false),
                  new StructMember(
                      "topic_query",
                      TopicQueryDispatchQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      28,
                      false,
                      false,
                      false),
                  new StructMember(
                      "transfer_mode",
                      DataWriterTransferModeQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      31,
                      false,
                      false,
                      false),
                  new StructMember(
                      "type_support",
                      TypeSupportQosPolicySupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      27,
                      false,
                      false,
                      false)};
            // The struct is MUTABLE, so under the XTypes extensibility model its members are
            // identified by member id rather than position, and the out-of-order ids above must
            // stay as they are. The scoped name DDSMonitoring::DataWriterQos names the type in
            // descriptions, while CreateTypeWithAccessInfo ties the built struct to
            // DataWriterQosUnmanaged.
            return tsFactory.CreateTypeWithAccessInfo<
                DataWriterQosUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.MUTABLE)
                        .WithName("DDSMonitoring::DataWriterQos")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
