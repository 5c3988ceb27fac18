/*
 * Converts the DataReaderQos record between its managed form and a flat native struct, and builds
 * the dynamic type that describes it to the native library. DataReaderQosUnmanaged holds one
 * unmanaged mirror per policy and forwards each of Initialize, ToNative, FromNative and Destroy to
 * those mirrors, one field at a time. DataReaderQosPlugin registers the managed and unmanaged pair
 * with the type from CreateDynamicType. That type's member list must stay in step with the
 * struct's field order, because CreateTypeWithAccessInfo binds the two together. Each nested
 * policy type is fetched from its own support singleton while the type is built.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Unmanaged mirror of DataReaderQos. The fields follow the member list order in
    /// CreateDynamicType, not member-id order, and must keep that order to match the native layout.
    /// </summary>
    public struct DataReaderQosUnmanaged
        : INativeTopicType<DataReaderQos>
    {
        /// <summary>
        /// There are twenty-seven fields, one for each member in CreateDynamicType and at the same
        /// position. durability here is position 0 and type_support at the end is position 26.
        /// </summary>
        private DurabilityQosPolicyUnmanaged durability;
        private DeadlineQosPolicyUnmanaged deadline;
        private LatencyBudgetQosPolicyUnmanaged latency_budget;
        private LivelinessQosPolicyUnmanaged liveliness;
        private ReliabilityQosPolicyUnmanaged reliability;
        private DestinationOrderQosPolicyUnmanaged destination_order;
        private HistoryQosPolicyUnmanaged history;
        private ResourceLimitsQosPolicyUnmanaged resource_limits;
        private UserDataQosPolicyUnmanaged user_data;
        private OwnershipQosPolicyUnmanaged ownership;
        private TimeBasedFilterQosPolicyUnmanaged time_based_filter;
        private ReaderDataLifecycleQosPolicyUnmanaged reader_data_lifecycle;
        /// <summary>
        /// This field sits at position 12, between reader_data_lifecycle and type_consistency, even
        /// though its member id is 26. Moving it to the end to follow the id would break the match
        /// with the member list.
        /// </summary>
        private DataRepresentationQosPolicyUnmanaged data_representation;
        private TypeConsistencyEnforcementQosPolicyUnmanaged type_consistency;
        /// <summary>
        /// This field is at position 14 with member id 25, placed between type_consistency and
        /// reader_resource_limits to match the list.
        /// </summary>
        private DataTagQosPolicyUnmanaged data_tags;
        private DataReaderResourceLimitsQosPolicyUnmanaged reader_resource_limits;
        /// <summary>
        /// This is the native form of the nine-member protocol type built by
        /// DataReaderProtocolQosPolicyPlugin.
        /// </summary>
        private DataReaderProtocolQosPolicyUnmanaged protocol;
        private TransportSelectionQosPolicyUnmanaged transport_selection;
        private TransportUnicastQosPolicyUnmanaged unicast;
        private TransportMulticastQosPolicyUnmanaged multicast;
        private TransportEncapsulationQosPolicyUnmanaged encapsulation;
        private PropertyQosPolicyUnmanaged property;
        private ServiceQosPolicyUnmanaged service;
        private AvailabilityQosPolicyUnmanaged availability;
        /// <summary>
        /// This uses the same EntityNameQosPolicy mirror that SubscriberQosUnmanaged uses for
        /// subscriber_name.
        /// </summary>
        private EntityNameQosPolicyUnmanaged subscription_name;
        /// <summary>
        /// This field is at position 25 with member id 24, and type_support below is at position 26
        /// with id 23. The last two ids are therefore swapped relative to their positions.
        /// </summary>
        private TransportPriorityQosPolicyUnmanaged transport_priority;
        private TypeSupportQosPolicyUnmanaged type_support;

        /// <summary>
        /// Any true optionalsOnly is a no-op because no member is optional. Otherwise every nested
        /// policy frees its own native storage.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // Returning before any nested call means a true flag never reaches the nested
            // policies, so they only ever receive false from this method.
            if (optionalsOnly)
            {
                return;
            }

            // Past the early return, optionalsOnly is always false, so each call below fully
            // destroys that policy. The calls run in field order with no error handling. If one of
            // them throws, the policies after it are not destroyed.
            this.durability.Destroy(optionalsOnly);
            this.deadline.Destroy(optionalsOnly);
            this.latency_budget.Destroy(optionalsOnly);
            this.liveliness.Destroy(optionalsOnly);
            this.reliability.Destroy(optionalsOnly);
            this.destination_order.Destroy(optionalsOnly);
            this.history.Destroy(optionalsOnly);
            this.resource_limits.Destroy(optionalsOnly);
            this.user_data.Destroy(optionalsOnly);
            this.ownership.Destroy(optionalsOnly);
            this.time_based_filter.Destroy(optionalsOnly);
            this.reader_data_lifecycle.Destroy(optionalsOnly);
            this.data_representation.Destroy(optionalsOnly);
            this.type_consistency.Destroy(optionalsOnly);
            this.data_tags.Destroy(optionalsOnly);
            this.reader_resource_limits.Destroy(optionalsOnly);
            this.protocol.Destroy(optionalsOnly);
            this.transport_selection.Destroy(optionalsOnly);
            this.unicast.Destroy(optionalsOnly);
            // For multicast, this is the call that frees its sequence of settings, since it
            // receives false and not true.
            this.multicast.Destroy(optionalsOnly);
            this.encapsulation.Destroy(optionalsOnly);
            this.property.Destroy(optionalsOnly);
            this.service.Destroy(optionalsOnly);
            this.availability.Destroy(optionalsOnly);
            this.subscription_name.Destroy(optionalsOnly);
            this.transport_priority.Destroy(optionalsOnly);
            this.type_support.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies every nested policy into the matching member of sample. Each member of sample
        /// must already exist, because the calls fill those objects rather than replacing them.
        /// </summary>
        public void FromNative(
            DataReaderQos sample,
            bool keysOnly = false)
        {
            // keysOnly is never forwarded. Every nested call gets false, so all 27 policies are
            // copied in full whatever the caller passes. The calls run one after another, so if
            // one throws, the members of sample before it are already filled and the rest keep
            // their old values.
            this.durability.FromNative(
                sample.durability,
                false);
            this.deadline.FromNative(
                sample.deadline,
                false);
            this.latency_budget.FromNative(
                sample.latency_budget,
                false);
            this.liveliness.FromNative(
                sample.liveliness,
                false);
            this.reliability.FromNative(
                sample.reliability,
                false);
            this.destination_order.FromNative(
                sample.destination_order,
                false);
            this.history.FromNative(
                sample.history,
                false);
            this.resource_limits.FromNative(
                sample.resource_limits,
                false);
            this.user_data.FromNative(
                sample.user_data,
                false);
            this.ownership.FromNative(
                sample.ownership,
                false);
            this.time_based_filter.FromNative(
                sample.time_based_filter,
                false);
            this.reader_data_lifecycle.FromNative(
                sample.reader_data_lifecycle,
                false);
            this.data_representation.FromNative(
                sample.data_representation,
                false);
            this.type_consistency.FromNative(
                sample.type_consistency,
                false);
            this.data_tags.FromNative(
                sample.data_tags,
                false);
            this.reader_resource_limits.FromNative(
                sample.reader_resource_limits,
                false);
            this.protocol.FromNative(
                sample.protocol,
                false);
            this.transport_selection.FromNative(
                sample.transport_selection,
                false);
            // For multicast, the settings sequence is copied into sample.multicast.value first and
            // then its kind is copied.
            this.unicast.FromNative(
                sample.unicast,
                false);
            this.multicast.FromNative(
                sample.multicast,
                false);
            this.encapsulation.FromNative(
                sample.encapsulation,
                false);
            this.property.FromNative(
                sample.property,
                false);
            this.service.FromNative(
                sample.service,
                false);
            this.availability.FromNative(
                sample.availability,
                false);
            this.subscription_name.FromNative(
                sample.subscription_name,
                false);
            this.transport_priority.FromNative(
                sample.transport_priority,
                false);
            this.type_support.FromNative(
                sample.type_support,
                false);
        }

        /// <summary>
        /// Passes both allocation flags down to every nested policy, so each one decides what it
        /// allocates.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // Both flags reach every nested policy unchanged, for example Initialize(true, false)
            // arrives as (true, false) in each call. The calls do not depend on each other, so
            // their order only follows the field order.
            this.durability.Initialize(allocatePointers, allocateMemory);
            this.deadline.Initialize(allocatePointers, allocateMemory);
            this.latency_budget.Initialize(allocatePointers, allocateMemory);
            this.liveliness.Initialize(allocatePointers, allocateMemory);
            this.reliability.Initialize(allocatePointers, allocateMemory);
            this.destination_order.Initialize(allocatePointers, allocateMemory);
            this.history.Initialize(allocatePointers, allocateMemory);
            this.resource_limits.Initialize(allocatePointers, allocateMemory);
            this.user_data.Initialize(allocatePointers, allocateMemory);
            this.ownership.Initialize(allocatePointers, allocateMemory);
            this.time_based_filter.Initialize(allocatePointers, allocateMemory);
            this.reader_data_lifecycle.Initialize(allocatePointers, allocateMemory);
            this.data_representation.Initialize(allocatePointers, allocateMemory);
            this.type_consistency.Initialize(allocatePointers, allocateMemory);
            this.data_tags.Initialize(allocatePointers, allocateMemory);
            this.reader_resource_limits.Initialize(allocatePointers, allocateMemory);
            this.protocol.Initialize(allocatePointers, allocateMemory);
            this.transport_selection.Initialize(allocatePointers, allocateMemory);
            this.unicast.Initialize(allocatePointers, allocateMemory);
            // multicast starts its settings sequence with 4 and 4 and forwards only
            // allocateMemory, so allocatePointers has no effect on this field. Its kind is set to
            // AUTOMATIC_TRANSPORT_MULTICAST_QOS.
            this.multicast.Initialize(allocatePointers, allocateMemory);
            this.encapsulation.Initialize(allocatePointers, allocateMemory);
            this.property.Initialize(allocatePointers, allocateMemory);
            this.service.Initialize(allocatePointers, allocateMemory);
            this.availability.Initialize(allocatePointers, allocateMemory);
            this.subscription_name.Initialize(allocatePointers, allocateMemory);
            this.transport_priority.Initialize(allocatePointers, allocateMemory);
            this.type_support.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies every policy from sample into native form. A null member of sample would fail its
        /// call.
        /// </summary>
        public void ToNative(
            DataReaderQos sample,
            bool keysOnly = false)
        {
            // As in FromNative, keysOnly is dropped and every policy receives false, so a key-only
            // write still fills all 27 fields.
            this.durability.ToNative(
                sample.durability,
                false);
            this.deadline.ToNative(
                sample.deadline,
                false);
            this.latency_budget.ToNative(
                sample.latency_budget,
                false);
            this.liveliness.ToNative(
                sample.liveliness,
                false);
            this.reliability.ToNative(
                sample.reliability,
                false);
            this.destination_order.ToNative(
                sample.destination_order,
                false);
            this.history.ToNative(
                sample.history,
                false);
            this.resource_limits.ToNative(
                sample.resource_limits,
                false);
            this.user_data.ToNative(
                sample.user_data,
                false);
            this.ownership.ToNative(
                sample.ownership,
                false);
            this.time_based_filter.ToNative(
                sample.time_based_filter,
                false);
            this.reader_data_lifecycle.ToNative(
                sample.reader_data_lifecycle,
                false);
            this.data_representation.ToNative(
                sample.data_representation,
                false);
            this.type_consistency.ToNative(
                sample.type_consistency,
                false);
            this.data_tags.ToNative(
                sample.data_tags,
                false);
            this.reader_resource_limits.ToNative(
                sample.reader_resource_limits,
                false);
            this.protocol.ToNative(
                sample.protocol,
                false);
            this.transport_selection.ToNative(
                sample.transport_selection,
                false);
            this.unicast.ToNative(
                sample.unicast,
                false);
            // The multicast sequence may be reallocated here to hold sample.multicast.value, while
            // the dynamic type bounds that sequence at 4 settings.
            this.multicast.ToNative(
                sample.multicast,
                false);
            this.encapsulation.ToNative(
                sample.encapsulation,
                false);
            this.property.ToNative(
                sample.property,
                false);
            this.service.ToNative(
                sample.service,
                false);
            this.availability.ToNative(
                sample.availability,
                false);
            this.subscription_name.ToNative(
                sample.subscription_name,
                false);
            this.transport_priority.ToNative(
                sample.transport_priority,
                false);
            // This is the last step. There is no error handling, so if any earlier ToNative
            // throws, the fields before it are already written and the later ones keep their
            // previous native contents.
            this.type_support.ToNative(
                sample.type_support,
                false);
        }
    }


    /// <summary>
    /// Type plugin for DataReaderQos, the reader settings record read by the monitoring client.
    /// </summary>
    internal class DataReaderQosPlugin :
        InterpretedTypePlugin<
            DataReaderQos,
            DataReaderQosUnmanaged>
    {
        /// <summary>
        /// false is passed as isPublic, so this type and every nested policy type come from the
        /// non-public factory. The registered name keeps the global:: C# form, while the wire name
        /// set in CreateDynamicType is DDSMonitoring::DataReaderQos.
        /// </summary>
        internal DataReaderQosPlugin() :
            base(
                "global::DDSMonitoring.DataReaderQos",
                false,
                CreateDynamicType(false))
        {
        }


        /// <summary>
        /// Member ids are not sequential. data_representation is 26, data_tags is 25,
        /// transport_priority is 24 and type_support is 23, even though they appear earlier in the
        /// list. Ids identify members on the wire for a mutable type, so keep them as they are
        /// while the list order follows the unmanaged field order.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic picks which factory supplies the struct builder. The same flag is passed to
            // every nested GetDynamicTypeInternal call, so all 27 member types come from the
            // matching factory variant.
            DynamicTypeFactory dynamicTypeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // This factory is used only at the end, to attach access info that binds members to
            // the fields of DataReaderQosUnmanaged.
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // A member's position in this list must equal its field's position in
            // DataReaderQosUnmanaged, while the third argument is the member id. For example,
            // type_consistency is at position 13 but has id 12, because data_representation took
            // position 12 with id 26. The ids cover 0 to 26, each used once, so a new member needs
            // an unused id such as 27, plus a field at the matching place in the struct. Every
            // member passes false for IsKey, so the type has no key.
            StructMember[] members = new StructMember[] {
            new StructMember(
                "durability",
                DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                0,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "deadline",
                DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                1,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "latency_budget",
                LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                2,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "liveliness",
                LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                3,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "reliability",
                ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                4,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "destination_order",
                DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                5,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "history",
                HistoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                6,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "resource_limits",
                ResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                7,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "user_data",
                UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                8,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "ownership",
                OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                9,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "time_based_filter",
                TimeBasedFilterQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                10,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "reader_data_lifecycle",
                ReaderDataLifecycleQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                11,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "data_representation",
                DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                26,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "type_consistency",
                TypeConsistencyEnforcementQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                12,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "data_tags",
                DataTagQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                25,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "reader_resource_limits",
                DataReaderResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                13,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "protocol",
                DataReaderProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                14,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "transport_selection",
                TransportSelectionQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                15,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "unicast",
                TransportUnicastQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                16,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "multicast",
                TransportMulticastQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                17,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "encapsulation",
                TransportEncapsulationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                18,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "property",
                PropertyQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                19,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "service",
                ServiceQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                20,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "availability",
                AvailabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                21,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "subscription_name",
                EntityNameQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                22,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "transport_priority",
                TransportPriorityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                24,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "type_support",
                TypeSupportQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                23,
                false,
                false, /* IsKey */
                false)};


            // Mutable extensibility, so members are matched by the ids above.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.MUTABLE_EXTENSIBILITY).
                WithName("DDSMonitoring::DataReaderQos").
                    AddMembers(members);

            // The returned type is what the plugin constructor hands to its base. If a field is
            // added to the struct without a matching member, or the reverse, the struct and the
            // member list no longer line up.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderQosUnmanaged>(type);
        }
    }
}
