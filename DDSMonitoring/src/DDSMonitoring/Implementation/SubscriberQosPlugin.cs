/*
 * Converts the subscriber QoS record and its protocol policy between managed and native forms, and
 * builds the dynamic types that describe them. SubscriberProtocolQosPolicyUnmanaged stores its
 * single bool as a byte and converts it on each copy. SubscriberQosUnmanaged embeds that struct as
 * its protocol field alongside six other policy mirrors, and forwards Initialize, ToNative,
 * FromNative and Destroy to each of them. The two plugin classes register these pairs.
 * SubscriberQos's protocol member type is taken from SubscriberProtocolQosPolicySupport, so that
 * support must be able to supply its type whenever SubscriberQos's type is built.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Unmanaged mirror of SubscriberProtocolQosPolicy. The bool is stored as a single byte to
    /// match the native layout.
    /// </summary>
    public struct SubscriberProtocolQosPolicyUnmanaged
        : INativeTopicType<SubscriberProtocolQosPolicy>
    {
        /// <summary>
        /// This byte is the struct's only state, and each method here reads or writes just this one
        /// value.
        /// </summary>
        private byte vendor_specific_entity;

        /// <summary>
        /// Left empty because a single byte owns no native memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// keysOnly has no effect here, because the single member is always copied.
        /// </summary>
        public void FromNative(
            SubscriberProtocolQosPolicy sample,
            bool keysOnly = false)
        {
            // Any nonzero byte reads as true.
            sample.vendor_specific_entity = Convert.ToBoolean(this.vendor_specific_entity);
        }

        /// <summary>
        /// Both flags are ignored. Nothing is allocated and the byte is cleared to 0, so a freshly
        /// initialized value reads back as false.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.vendor_specific_entity = ((byte)0);
        }

        /// <summary>
        /// The byte is overwritten outright, so whatever Initialize or an earlier call left in it
        /// is replaced. keysOnly is ignored here too.
        /// </summary>
        public void ToNative(
            SubscriberProtocolQosPolicy sample,
            bool keysOnly = false)
        {
            // True is written as 1 and false as 0.
            this.vendor_specific_entity = Convert.ToByte(sample.vendor_specific_entity);
        }
    }


    internal class SubscriberProtocolQosPolicyPlugin :
        InterpretedTypePlugin<
            SubscriberProtocolQosPolicy,
            SubscriberProtocolQosPolicyUnmanaged>
    {
        /// <summary>
        /// isPublic is false here, as in the other plugins, so this type is built from the
        /// non-public factory.
        /// </summary>
        internal SubscriberProtocolQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.SubscriberProtocolQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }


        /// <summary>
        /// A single bool member with id 0 makes up the whole type.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory chosen by isPublic supplies the bool primitive, which the mirror above
            // holds as a byte.
            DynamicTypeFactory dynamicTypeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            StructMember[] members = new StructMember[] {
            new StructMember(
                "vendor_specific_entity",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                0,
                false,
                false, /* IsKey */
                false)};


            // Appendable extensibility, so any future members must be added after
            // vendor_specific_entity.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.APPENDABLE_EXTENSIBILITY).
                WithName("DDSMonitoring::SubscriberProtocolQosPolicy").
                    AddMembers(members);

            // The access info binds the bool member to the one byte field of
            // SubscriberProtocolQosPolicyUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo<SubscriberProtocolQosPolicyUnmanaged>(type);
        }
    }

    /// <summary>
    /// Unmanaged mirror of SubscriberQos. Its fields follow the member list order with ids 0 to 6.
    /// </summary>
    public struct SubscriberQosUnmanaged
        : INativeTopicType<SubscriberQos>
    {
        /// <summary>
        /// presentation comes first as id 0. A new field must go at the same place its member takes
        /// in the list in CreateDynamicType.
        /// </summary>
        private PresentationQosPolicyUnmanaged presentation;
        private PartitionQosPolicyUnmanaged partition;
        private GroupDataQosPolicyUnmanaged group_data;
        private EntityFactoryQosPolicyUnmanaged entity_factory;
        private ExclusiveAreaQosPolicyUnmanaged exclusive_area;
        /// <summary>
        /// This embeds the byte mirror defined above. Its Initialize clears vendor_specific_entity
        /// to 0 and its Destroy does nothing.
        /// </summary>
        private SubscriberProtocolQosPolicyUnmanaged protocol;
        /// <summary>
        /// This uses the same EntityNameQosPolicy mirror that DataReaderQosUnmanaged uses for
        /// subscription_name.
        /// </summary>
        private EntityNameQosPolicyUnmanaged subscriber_name;

        /// <summary>
        /// Any true optionalsOnly returns early because there are no optional members.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // Past the early return, optionalsOnly is false, so each policy gets a full destroy.
            // The protocol call has nothing to free.
            this.presentation.Destroy(optionalsOnly);
            this.partition.Destroy(optionalsOnly);
            this.group_data.Destroy(optionalsOnly);
            this.entity_factory.Destroy(optionalsOnly);
            this.exclusive_area.Destroy(optionalsOnly);
            this.protocol.Destroy(optionalsOnly);
            this.subscriber_name.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies each policy into the existing members of sample, which must not be null.
        /// </summary>
        public void FromNative(
            SubscriberQos sample,
            bool keysOnly = false)
        {
            // keysOnly is dropped and each policy receives false, so every member is copied in
            // full. The protocol call sets sample.protocol.vendor_specific_entity from its byte.
            this.presentation.FromNative(
                sample.presentation,
                false);
            this.partition.FromNative(
                sample.partition,
                false);
            this.group_data.FromNative(
                sample.group_data,
                false);
            this.entity_factory.FromNative(
                sample.entity_factory,
                false);
            this.exclusive_area.FromNative(
                sample.exclusive_area,
                false);
            this.protocol.FromNative(
                sample.protocol,
                false);
            this.subscriber_name.FromNative(
                sample.subscriber_name,
                false);
        }

        /// <summary>
        /// The flags pass through unchanged to each policy. protocol ignores them and only zeroes
        /// its byte.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.presentation.Initialize(allocatePointers, allocateMemory);
            this.partition.Initialize(allocatePointers, allocateMemory);
            this.group_data.Initialize(allocatePointers, allocateMemory);
            this.entity_factory.Initialize(allocatePointers, allocateMemory);
            this.exclusive_area.Initialize(allocatePointers, allocateMemory);
            this.protocol.Initialize(allocatePointers, allocateMemory);
            this.subscriber_name.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// There are no null checks. A null member of sample fails at its own call, after the
        /// earlier fields have already been written.
        /// </summary>
        public void ToNative(
            SubscriberQos sample,
            bool keysOnly = false)
        {
            this.presentation.ToNative(
                sample.presentation,
                false);
            this.partition.ToNative(
                sample.partition,
                false);
            this.group_data.ToNative(
                sample.group_data,
                false);
            this.entity_factory.ToNative(
                sample.entity_factory,
                false);
            this.exclusive_area.ToNative(
                sample.exclusive_area,
                false);
            // This writes sample.protocol.vendor_specific_entity into the byte as 1 or 0.
            this.protocol.ToNative(
                sample.protocol,
                false);
            this.subscriber_name.ToNative(
                sample.subscriber_name,
                false);
        }
    }


    internal class SubscriberQosPlugin :
        InterpretedTypePlugin<
            SubscriberQos,
            SubscriberQosUnmanaged>
    {
        /// <summary>
        /// The registered name uses "global::DDSMonitoring.SubscriberQos", while the wire name uses
        /// "::" separators.
        /// </summary>
        internal SubscriberQosPlugin() :
            base(
                "global::DDSMonitoring.SubscriberQos",
                false,
                CreateDynamicType(false))
        {
        }


        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic picks the factory and is also passed to each nested support, so all seven
            // member types come from the same factory variant.
            DynamicTypeFactory dynamicTypeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 6 follow the list order here, unlike the reordered ids in DataReaderQos.
            StructMember[] members = new StructMember[] {
            new StructMember(
                "presentation",
                PresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                0,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "partition",
                PartitionQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                1,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "group_data",
                GroupDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                2,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "entity_factory",
                EntityFactoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                3,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "exclusive_area",
                ExclusiveAreaQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                4,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "protocol",
                SubscriberProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                5,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "subscriber_name",
                EntityNameQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                6,
                false,
                false, /* IsKey */
                false)};


            // Mutable extensibility, so peers match members by id.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.MUTABLE_EXTENSIBILITY).
                WithName("DDSMonitoring::SubscriberQos").
                    AddMembers(members);

            // The access info binds the seven members to the seven fields of
            // SubscriberQosUnmanaged in list order, so adding a member means adding a field at the
            // same position.
            return typeSupportFactory.CreateTypeWithAccessInfo<SubscriberQosUnmanaged>(type);
        }
    }
}
