/*
 * Describes a set of QoS-style data types to the DDS middleware as dynamic struct types, and
 * copies their values between managed objects and native structs. Each *Unmanaged struct holds one
 * field per member and implements Initialize, ToNative, FromNative and Destroy. Composite structs
 * forward each of these calls to their nested native structs in declaration order, while the two
 * single-flag protocol policies convert a managed bool to a byte and back. Each *Plugin class
 * passes its base class a dynamic type built by its static CreateDynamicType, which creates
 * members through the type factory and gets nested member types from the matching Support
 * singletons. Member ids, extensibility kinds and the field order of the native structs together
 * fix how each type is described and laid out.
 */
using System;

using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation {
    /// <summary>
    /// Dynamic type <see cref="T:UserObjectSettings_t"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class UserObjectSettings_tPlugin :
    InterpretedTypePlugin<
    UserObjectSettings_t, UserObjectSettings_tUnmanaged> {

        /// <summary>
        /// Builds the dynamic type once, at construction, with isPublic set to false, so every
        /// instance of this plug-in wraps a type from the non-public factory. The first argument is
        /// the managed type name in global:: form, while the dynamic type itself carries the scoped
        /// name given in CreateDynamicType.
        /// </summary>
        internal UserObjectSettings_tPlugin()
        : base(
            "global::DDSMonitoring.UserObjectSettings_t",
            false,
            UserObjectSettings_tPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:UserObjectSettings_tPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // The factory returned depends on isPublic, so a public call and a non-public call
            // build their types with different factories; the composite types further down pass
            // the same flag to every nested lookup so that one type tree never mixes the two.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The type-support factory is used only in the final step, to tie the finished struct
            // description to UserObjectSettings_tUnmanaged, the native struct given as the type
            // argument.
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Two Int32 members with ids 0 and 1, neither of them a key or optional, so every
            // sample of this type carries both values and nothing in it is marked as identifying
            // an instance.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "size",
                    type: typeFactory.GetPrimitiveType<Int32>(),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "alignment",
                    type: typeFactory.GetPrimitiveType<Int32>(),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Final extensibility fixes the member set, so a peer that declares this struct with a
            // member added or removed does not match it, unlike the Appendable and Mutable types
            // later in this file. The scoped name uses the IDL-style :: separator and is the name
            // the middleware sees.
            return typeSupportFactory.CreateTypeWithAccessInfo<UserObjectSettings_tUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::UserObjectSettings_t")
                .AddMembers(members));
        }
    }
}
/* Unmanaged plugin ******************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Native structure for <see cref="T:UserObjectQosPolicy"/>.
    /// </summary>
    public unsafe struct UserObjectQosPolicyUnmanaged : INativeTopicType<UserObjectQosPolicy> {
        /// <summary>
        /// Fields appear in the same order as the members array in
        /// UserObjectQosPolicyPlugin.CreateDynamicType, ids 0 through 10 in sequence; when a member
        /// is added or moved, change both places together so the native struct and the dynamic type
        /// stay in step.
        /// </summary>
        private UserObjectSettings_tUnmanaged
        participant_user_object;

        /// <summary>
        /// Each of the eleven fields has the same native type, so each one contributes the same two
        /// Int32 values described by UserObjectSettings_tPlugin.
        /// </summary>
        private UserObjectSettings_tUnmanaged
        topic_user_object;

        private UserObjectSettings_tUnmanaged
        content_filtered_topic_user_object;

        private UserObjectSettings_tUnmanaged
        publisher_user_object;

        private UserObjectSettings_tUnmanaged
        data_writer_user_object;

        private UserObjectSettings_tUnmanaged
        subscriber_user_object;

        private UserObjectSettings_tUnmanaged
        data_reader_user_object;

        private UserObjectSettings_tUnmanaged
        read_condition_user_object;

        private UserObjectSettings_tUnmanaged
        query_condition_user_object;

        /// <summary>
        /// Matches member id 9; the read, query and index condition entries sit together at ids 7,
        /// 8 and 9.
        /// </summary>
        private UserObjectSettings_tUnmanaged
        index_condition_user_object;

        /// <summary>
        /// Last field, matching member id 10; a new member would go after it, which is the change
        /// that this type's Appendable extensibility allows.
        /// </summary>
        private UserObjectSettings_tUnmanaged
        flow_controller_user_object;

        /// <summary>
        /// Releases whatever each nested settings struct owns, in declaration order; only a full
        /// destroy reaches the children, and each child then applies its own rules.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // No member of this type is declared optional, so an optionals-only pass has nothing
            // to release and stops here before touching any nested struct.
            if (optionalsOnly) {
                return;
            }

            // On this path optionalsOnly is always false, so each of the eleven children is asked
            // for a full destroy.
            this.participant_user_object.Destroy(optionalsOnly);
            this.topic_user_object.Destroy(optionalsOnly);
            this.content_filtered_topic_user_object.Destroy(optionalsOnly);
            this.publisher_user_object.Destroy(optionalsOnly);
            this.data_writer_user_object.Destroy(optionalsOnly);
            this.subscriber_user_object.Destroy(optionalsOnly);
            this.data_reader_user_object.Destroy(optionalsOnly);
            this.read_condition_user_object.Destroy(optionalsOnly);
            this.query_condition_user_object.Destroy(optionalsOnly);
            this.index_condition_user_object.Destroy(optionalsOnly);
            this.flow_controller_user_object.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the native contents of this struct into the managed sample, one nested struct at
        /// a time. keysOnly is ignored because no member is a key, and false is passed to every
        /// child so that each copies its whole value.
        /// </summary>
        public void FromNative(UserObjectQosPolicy sample, bool keysOnly = false) {
            // Each child writes into the object that the sample's matching member already refers
            // to; no new object is assigned to the sample here.
            this.participant_user_object.FromNative(sample.participant_user_object, false);
            this.topic_user_object.FromNative(sample.topic_user_object, false);
            this.content_filtered_topic_user_object.FromNative(sample.content_filtered_topic_user_object, false);
            this.publisher_user_object.FromNative(sample.publisher_user_object, false);
            this.data_writer_user_object.FromNative(sample.data_writer_user_object, false);
            this.subscriber_user_object.FromNative(sample.subscriber_user_object, false);
            this.data_reader_user_object.FromNative(sample.data_reader_user_object, false);
            this.read_condition_user_object.FromNative(sample.read_condition_user_object, false);
            this.query_condition_user_object.FromNative(sample.query_condition_user_object, false);
            this.index_condition_user_object.FromNative(sample.index_condition_user_object, false);
            this.flow_controller_user_object.FromNative(sample.flow_controller_user_object, false);
        }

        /// <summary>
        /// Runs on all eleven nested structs in declaration order and forwards both flags
        /// unchanged, so each child decides what the flags mean for its own fields.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // Because the same flag pair reaches every child, a caller cannot initialize one
            // settings entry differently from the others through this method.
            this.participant_user_object.Initialize(allocatePointers, allocateMemory);
            this.topic_user_object.Initialize(allocatePointers, allocateMemory);
            this.content_filtered_topic_user_object.Initialize(allocatePointers, allocateMemory);
            this.publisher_user_object.Initialize(allocatePointers, allocateMemory);
            this.data_writer_user_object.Initialize(allocatePointers, allocateMemory);
            this.subscriber_user_object.Initialize(allocatePointers, allocateMemory);
            this.data_reader_user_object.Initialize(allocatePointers, allocateMemory);
            this.read_condition_user_object.Initialize(allocatePointers, allocateMemory);
            this.query_condition_user_object.Initialize(allocatePointers, allocateMemory);
            this.index_condition_user_object.Initialize(allocatePointers, allocateMemory);
            this.flow_controller_user_object.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Fills this native struct from the managed sample, the reverse of FromNative. Each nested
        /// struct reads only its matching member of the sample, and keysOnly gives way to a full
        /// copy because no member is a key.
        /// </summary>
        public void ToNative(UserObjectQosPolicy sample, bool keysOnly = false) {
            // The copies run in field order, id 0 first; no step depends on an earlier one, since
            // each child is handed only its own part of the sample.
            this.participant_user_object.ToNative(sample.participant_user_object, false);
            this.topic_user_object.ToNative(sample.topic_user_object, false);
            this.content_filtered_topic_user_object.ToNative(sample.content_filtered_topic_user_object, false);
            this.publisher_user_object.ToNative(sample.publisher_user_object, false);
            this.data_writer_user_object.ToNative(sample.data_writer_user_object, false);
            this.subscriber_user_object.ToNative(sample.subscriber_user_object, false);
            this.data_reader_user_object.ToNative(sample.data_reader_user_object, false);
            this.read_condition_user_object.ToNative(sample.read_condition_user_object, false);
            this.query_condition_user_object.ToNative(sample.query_condition_user_object, false);
            this.index_condition_user_object.ToNative(sample.index_condition_user_object, false);
            this.flow_controller_user_object.ToNative(sample.flow_controller_user_object, false);
        }
    }
}
/* Interpreted plugin ****************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Dynamic type <see cref="T:UserObjectQosPolicy"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class UserObjectQosPolicyPlugin :
    InterpretedTypePlugin<
    UserObjectQosPolicy, UserObjectQosPolicyUnmanaged> {

        /// <summary>
        /// Follows the same pattern as the other plug-ins: the base receives a non-public dynamic
        /// type built at construction, and building it asks UserObjectSettings_tSupport for a type
        /// eleven times, once per member.
        /// </summary>
        internal UserObjectQosPolicyPlugin()
        : base(
            "global::DDSMonitoring.UserObjectQosPolicy",
            false,
            UserObjectQosPolicyPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:UserObjectQosPolicyPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // The isPublic flag chooses this factory and is also passed to every nested type
            // lookup below, so the outer struct and its eleven members are built under the same
            // setting.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Used only in the last step, to tie the struct description to
            // UserObjectQosPolicyUnmanaged.
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Eleven members with ids 0 through 10 in array order, all typed as
            // UserObjectSettings_t. Each type comes from the support singleton with the caller's
            // isPublic value rather than from a fresh call to
            // UserObjectSettings_tPlugin.CreateDynamicType.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "participant_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "topic_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "content_filtered_topic_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "publisher_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "data_writer_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "subscriber_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "data_reader_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 6,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "read_condition_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 7,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "query_condition_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "index_condition_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 9,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "flow_controller_user_object",
                    type: UserObjectSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 10,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Appendable extensibility lets a later form of this type add members after id 10 and
            // still match this one, so new members belong at the end of both this array and the
            // native struct; removing or reordering existing members is outside what that rule
            // allows.
            return typeSupportFactory.CreateTypeWithAccessInfo<UserObjectQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::UserObjectQosPolicy")
                .AddMembers(members));
        }
    }
}
/* Unmanaged plugin ******************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Native structure for <see cref="T:DomainParticipantProtocolQosPolicy"/>.
    /// </summary>
    public unsafe struct DomainParticipantProtocolQosPolicyUnmanaged : INativeTopicType<DomainParticipantProtocolQosPolicy> {
        /// <summary>
        /// The managed bool is stored as a single byte. ToNative writes 0 for false and 1 for true,
        /// and FromNative treats any nonzero byte as true.
        /// </summary>
        private byte
        vendor_specific_entity;

        /// <summary>
        /// Empty because the only field is a plain byte with nothing to release, whatever the value
        /// of optionalsOnly.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }

        /// <summary>
        /// Writes the flag into the sample; keysOnly has no effect because the type's single member
        /// is not a key.
        /// </summary>
        public void FromNative(DomainParticipantProtocolQosPolicy sample, bool keysOnly = false) {
            // Convert.ToBoolean maps 0 to false and every other byte to true, so a native byte of
            // 2 reads as true and, after a round trip through ToNative, is stored back as 1.
            sample.vendor_specific_entity = Convert.ToBoolean(this.vendor_specific_entity);
        }

        /// <summary>
        /// Resets the flag to false; both allocation flags are ignored because a byte field needs
        /// no allocation.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.vendor_specific_entity = 0;
        }

        /// <summary>
        /// Reads the flag from the sample into this struct; keysOnly is ignored as in FromNative.
        /// </summary>
        public void ToNative(DomainParticipantProtocolQosPolicy sample, bool keysOnly = false) {
            // Convert.ToByte on a bool gives exactly 1 for true and 0 for false, so after ToNative
            // this field only ever holds one of those two values.
            this.vendor_specific_entity = Convert.ToByte(sample.vendor_specific_entity);
        }
    }
}
/* Interpreted plugin ****************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Dynamic type <see cref="T:DomainParticipantProtocolQosPolicy"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class DomainParticipantProtocolQosPolicyPlugin :
    InterpretedTypePlugin<
    DomainParticipantProtocolQosPolicy, DomainParticipantProtocolQosPolicyUnmanaged> {

        /// <summary>
        /// Builds the single-flag policy type at construction from the non-public factory, like the
        /// other plug-ins in this file.
        /// </summary>
        internal DomainParticipantProtocolQosPolicyPlugin()
        : base(
            "global::DDSMonitoring.DomainParticipantProtocolQosPolicy",
            false,
            DomainParticipantProtocolQosPolicyPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:DomainParticipantProtocolQosPolicyPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // With no nested types, the factory is used here only for the Boolean primitive and
            // the struct builder.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // One Boolean member with id 0; the native struct stores it as a byte, and the
            // conversion between the two happens in
            // DomainParticipantProtocolQosPolicyUnmanaged.ToNative and FromNative.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "vendor_specific_entity",
                    type: typeFactory.GetPrimitiveType<Boolean>(),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Appendable, so further flags could follow id 0 at the end and still match this form;
            // TopicProtocolQosPolicy further down is built the same way under its own name.
            return typeSupportFactory.CreateTypeWithAccessInfo<DomainParticipantProtocolQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::DomainParticipantProtocolQosPolicy")
                .AddMembers(members));
        }
    }
}
/* Unmanaged plugin ******************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Native structure for <see cref="T:DomainParticipantQos"/>.
    /// </summary>
    public unsafe struct DomainParticipantQosUnmanaged : INativeTopicType<DomainParticipantQos> {
        /// <summary>
        /// Fields follow the order of the members array in
        /// DomainParticipantQosPlugin.CreateDynamicType rather than member id order: service, with
        /// id 18, comes before user_object, protocol and type_support, with ids 15 to 17. Keep this
        /// order in step with that array when editing either one.
        /// </summary>
        private UserDataQosPolicyUnmanaged
        user_data;

        private EntityFactoryQosPolicyUnmanaged
        entity_factory;

        private WireProtocolQosPolicyUnmanaged
        wire_protocol;

        private TransportBuiltinQosPolicyUnmanaged
        transport_builtin;

        private TransportUnicastQosPolicyUnmanaged
        default_unicast;

        private DiscoveryQosPolicyUnmanaged
        discovery;

        private DomainParticipantResourceLimitsQosPolicyUnmanaged
        resource_limits;

        /// <summary>
        /// The @ prefix escapes the C# keyword; in the dynamic type the member is named plainly
        /// event, and it matches id 7.
        /// </summary>
        private EventQosPolicyUnmanaged
        @event;

        private ReceiverPoolQosPolicyUnmanaged
        receiver_pool;

        private DatabaseQosPolicyUnmanaged
        database;

        private DiscoveryConfigQosPolicyUnmanaged
        discovery_config;

        private ExclusiveAreaQosPolicyUnmanaged
        exclusive_area;

        private PropertyQosPolicyUnmanaged
        property;

        /// <summary>
        /// The field and member are named participant_name although the native type is the general
        /// entity-name policy; the name given in CreateDynamicType is what the middleware sees.
        /// </summary>
        private EntityNameQosPolicyUnmanaged
        participant_name;

        private TransportMulticastMappingQosPolicyUnmanaged
        multicast_mapping;

        /// <summary>
        /// Declared after multicast_mapping (id 14) even though its member id is 18, matching its
        /// position in the members array.
        /// </summary>
        private ServiceQosPolicyUnmanaged
        service;

        /// <summary>
        /// Holds the eleven UserObjectSettings_t entries defined earlier in this file, so every
        /// lifecycle call on this struct reaches them through UserObjectQosPolicyUnmanaged.
        /// </summary>
        private UserObjectQosPolicyUnmanaged
        user_object;

        /// <summary>
        /// Native form of the single participant protocol flag, stored as a byte by
        /// DomainParticipantProtocolQosPolicyUnmanaged.
        /// </summary>
        private DomainParticipantProtocolQosPolicyUnmanaged
        protocol;

        /// <summary>
        /// Last field, matching member id 17.
        /// </summary>
        private TypeSupportQosPolicyUnmanaged
        type_support;

        /// <summary>
        /// Forwards a full destroy to all nineteen nested policy structs in declaration order; each
        /// child applies its own rules for what it owns.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // None of the nineteen members is declared optional, so an optionals-only pass stops
            // here and leaves every nested struct untouched.
            if (optionalsOnly) {
                return;
            }

            // From here on optionalsOnly is false, so every child gets a full destroy; the
            // protocol child's Destroy is empty in any case.
            this.user_data.Destroy(optionalsOnly);
            this.entity_factory.Destroy(optionalsOnly);
            this.wire_protocol.Destroy(optionalsOnly);
            this.transport_builtin.Destroy(optionalsOnly);
            this.default_unicast.Destroy(optionalsOnly);
            this.discovery.Destroy(optionalsOnly);
            this.resource_limits.Destroy(optionalsOnly);
            this.@event.Destroy(optionalsOnly);
            this.receiver_pool.Destroy(optionalsOnly);
            this.database.Destroy(optionalsOnly);
            this.discovery_config.Destroy(optionalsOnly);
            this.exclusive_area.Destroy(optionalsOnly);
            this.property.Destroy(optionalsOnly);
            this.participant_name.Destroy(optionalsOnly);
            this.multicast_mapping.Destroy(optionalsOnly);
            this.service.Destroy(optionalsOnly);
            this.user_object.Destroy(optionalsOnly);
            this.protocol.Destroy(optionalsOnly);
            this.type_support.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fills the managed DomainParticipantQos from native memory. Each nested policy struct
        /// writes into the sample's matching member, always with keysOnly false, since none of the
        /// nineteen members is a key.
        /// </summary>
        public void FromNative(DomainParticipantQos sample, bool keysOnly = false) {
            this.user_data.FromNative(sample.user_data, false);
            this.entity_factory.FromNative(sample.entity_factory, false);
            this.wire_protocol.FromNative(sample.wire_protocol, false);
            this.transport_builtin.FromNative(sample.transport_builtin, false);
            this.default_unicast.FromNative(sample.default_unicast, false);
            this.discovery.FromNative(sample.discovery, false);
            this.resource_limits.FromNative(sample.resource_limits, false);
            // The escaped field and the escaped sample member are the same event member, copied
            // like the others.
            this.@event.FromNative(sample.@event, false);
            this.receiver_pool.FromNative(sample.receiver_pool, false);
            this.database.FromNative(sample.database, false);
            this.discovery_config.FromNative(sample.discovery_config, false);
            this.exclusive_area.FromNative(sample.exclusive_area, false);
            this.property.FromNative(sample.property, false);
            this.participant_name.FromNative(sample.participant_name, false);
            this.multicast_mapping.FromNative(sample.multicast_mapping, false);
            this.service.FromNative(sample.service, false);
            // Reaches the eleven UserObjectSettings_t values through
            // UserObjectQosPolicyUnmanaged.FromNative.
            this.user_object.FromNative(sample.user_object, false);
            // Converts the stored byte to a bool on the sample's protocol member, with any nonzero
            // byte read as true.
            this.protocol.FromNative(sample.protocol, false);
            this.type_support.FromNative(sample.type_support, false);
        }

        /// <summary>
        /// Initializes all nineteen nested structs with the caller's flags. For protocol this
        /// resolves to DomainParticipantProtocolQosPolicyUnmanaged.Initialize, which sets the flag
        /// to false whatever the flags say.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.user_data.Initialize(allocatePointers, allocateMemory);
            this.entity_factory.Initialize(allocatePointers, allocateMemory);
            this.wire_protocol.Initialize(allocatePointers, allocateMemory);
            this.transport_builtin.Initialize(allocatePointers, allocateMemory);
            this.default_unicast.Initialize(allocatePointers, allocateMemory);
            this.discovery.Initialize(allocatePointers, allocateMemory);
            this.resource_limits.Initialize(allocatePointers, allocateMemory);
            this.@event.Initialize(allocatePointers, allocateMemory);
            this.receiver_pool.Initialize(allocatePointers, allocateMemory);
            this.database.Initialize(allocatePointers, allocateMemory);
            this.discovery_config.Initialize(allocatePointers, allocateMemory);
            this.exclusive_area.Initialize(allocatePointers, allocateMemory);
            this.property.Initialize(allocatePointers, allocateMemory);
            this.participant_name.Initialize(allocatePointers, allocateMemory);
            this.multicast_mapping.Initialize(allocatePointers, allocateMemory);
            this.service.Initialize(allocatePointers, allocateMemory);
            // Passes the flags on to the eleven settings entries through
            // UserObjectQosPolicyUnmanaged.Initialize.
            this.user_object.Initialize(allocatePointers, allocateMemory);
            this.protocol.Initialize(allocatePointers, allocateMemory);
            this.type_support.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies the managed sample into native form member by member, the reverse of FromNative;
        /// for protocol the bool becomes byte 1 or 0.
        /// </summary>
        public void ToNative(DomainParticipantQos sample, bool keysOnly = false) {
            this.user_data.ToNative(sample.user_data, false);
            this.entity_factory.ToNative(sample.entity_factory, false);
            this.wire_protocol.ToNative(sample.wire_protocol, false);
            this.transport_builtin.ToNative(sample.transport_builtin, false);
            this.default_unicast.ToNative(sample.default_unicast, false);
            this.discovery.ToNative(sample.discovery, false);
            this.resource_limits.ToNative(sample.resource_limits, false);
            this.@event.ToNative(sample.@event, false);
            this.receiver_pool.ToNative(sample.receiver_pool, false);
            this.database.ToNative(sample.database, false);
            this.discovery_config.ToNative(sample.discovery_config, false);
            this.exclusive_area.ToNative(sample.exclusive_area, false);
            this.property.ToNative(sample.property, false);
            this.participant_name.ToNative(sample.participant_name, false);
            this.multicast_mapping.ToNative(sample.multicast_mapping, false);
            this.service.ToNative(sample.service, false);
            // Copies all eleven settings entries through UserObjectQosPolicyUnmanaged.ToNative.
            this.user_object.ToNative(sample.user_object, false);
            this.protocol.ToNative(sample.protocol, false);
            this.type_support.ToNative(sample.type_support, false);
        }
    }
}
/* Interpreted plugin ****************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Dynamic type <see cref="T:DomainParticipantQos"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class DomainParticipantQosPlugin :
    InterpretedTypePlugin<
    DomainParticipantQos, DomainParticipantQosUnmanaged> {

        /// <summary>
        /// Building the type here triggers one nested type lookup per member, nineteen in all, each
        /// through the support singleton of that policy.
        /// </summary>
        internal DomainParticipantQosPlugin()
        : base(
            "global::DDSMonitoring.DomainParticipantQos",
            false,
            DomainParticipantQosPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:DomainParticipantQosPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // Every nested lookup below takes this same isPublic value, so the participant type
            // and all its policy types come from one kind of factory.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Ties the finished description to DomainParticipantQosUnmanaged in the last step.
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Nineteen members with ids 0 to 18, but not in array order: service is listed
            // sixteenth with id 18, and user_object, protocol and type_support follow with ids 15,
            // 16 and 17. Under Mutable extensibility each member is matched by its id, so the ids,
            // not the array positions, identify the members.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "user_data",
                    type: UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "entity_factory",
                    type: EntityFactoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "wire_protocol",
                    type: WireProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "transport_builtin",
                    type: TransportBuiltinQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "default_unicast",
                    type: TransportUnicastQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "discovery",
                    type: DiscoveryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "resource_limits",
                    type: DomainParticipantResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 6,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "event",
                    type: EventQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 7,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "receiver_pool",
                    type: ReceiverPoolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "database",
                    type: DatabaseQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 9,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "discovery_config",
                    type: DiscoveryConfigQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 10,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "exclusive_area",
                    type: ExclusiveAreaQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 11,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "property",
                    type: PropertyQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 12,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "participant_name",
                    type: EntityNameQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 13,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "multicast_mapping",
                    type: TransportMulticastMappingQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 14,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "service",
                    type: ServiceQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 18,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "user_object",
                    type: UserObjectQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 15,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "protocol",
                    type: DomainParticipantProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 16,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "type_support",
                    type: TypeSupportQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 17,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Mutable extensibility lets compatible forms of this type add, drop or reorder
            // members, which are matched by id. An existing id must therefore keep meaning the
            // same member, and a new member needs an id outside the 0 to 18 already used here.
            return typeSupportFactory.CreateTypeWithAccessInfo<DomainParticipantQosUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Mutable)
                .WithName("DDSMonitoring::DomainParticipantQos")
                .AddMembers(members));
        }
    }
}
/* Unmanaged plugin ******************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Native structure for <see cref="T:TopicProtocolQosPolicy"/>.
    /// </summary>
    public unsafe struct TopicProtocolQosPolicyUnmanaged : INativeTopicType<TopicProtocolQosPolicy> {
        /// <summary>
        /// Same single-byte flag layout as DomainParticipantProtocolQosPolicyUnmanaged, with the
        /// same conversions in both directions.
        /// </summary>
        private byte
        vendor_specific_entity;

        /// <summary>
        /// Nothing to release for a single byte, whatever optionalsOnly says.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }

        public void FromNative(TopicProtocolQosPolicy sample, bool keysOnly = false) {
            // Any nonzero byte reads as true and 0 reads as false, so a stored 3 arrives in the
            // sample as true.
            sample.vendor_specific_entity = Convert.ToBoolean(this.vendor_specific_entity);
        }

        /// <summary>
        /// Both allocation flags are ignored; the flag always starts as false.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.vendor_specific_entity = 0;
        }

        public void ToNative(TopicProtocolQosPolicy sample, bool keysOnly = false) {
            // Writes 1 for true and 0 for false, the only two values this field holds after
            // ToNative.
            this.vendor_specific_entity = Convert.ToByte(sample.vendor_specific_entity);
        }
    }
}
/* Interpreted plugin ****************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Dynamic type <see cref="T:TopicProtocolQosPolicy"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class TopicProtocolQosPolicyPlugin :
    InterpretedTypePlugin<
    TopicProtocolQosPolicy, TopicProtocolQosPolicyUnmanaged> {

        /// <summary>
        /// Like the participant protocol plug-in, this builds a one-member Boolean struct at
        /// construction with the non-public factory.
        /// </summary>
        internal TopicProtocolQosPolicyPlugin()
        : base(
            "global::DDSMonitoring.TopicProtocolQosPolicy",
            false,
            TopicProtocolQosPolicyPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:TopicProtocolQosPolicyPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // The factory supplies the Boolean primitive and the struct builder; no support
            // singleton is involved for this type.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Single Boolean member with id 0, stored as a byte by
            // TopicProtocolQosPolicyUnmanaged.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "vendor_specific_entity",
                    type: typeFactory.GetPrimitiveType<Boolean>(),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Appendable, so a later form may add members after id 0 and still match this one; its
            // scoped name is what separates it from the participant protocol type, which has the
            // same shape.
            return typeSupportFactory.CreateTypeWithAccessInfo<TopicProtocolQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::TopicProtocolQosPolicy")
                .AddMembers(members));
        }
    }
}
/* Unmanaged plugin ******************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Native structure for <see cref="T:TopicQos"/>.
    /// </summary>
    public unsafe struct TopicQosUnmanaged : INativeTopicType<TopicQos> {
        /// <summary>
        /// Fields follow the members array in TopicQosPlugin.CreateDynamicType rather than id
        /// order: data_representation (id 14) comes before protocol (id 13), and both come last.
        /// Keep the two orders matched when editing either one.
        /// </summary>
        private TopicDataQosPolicyUnmanaged
        topic_data;

        /// <summary>
        /// Matches member id 1; from topic_data at id 0 up to ownership at id 12, field position
        /// and member id agree.
        /// </summary>
        private DurabilityQosPolicyUnmanaged
        durability;

        private DurabilityServiceQosPolicyUnmanaged
        durability_service;

        private DeadlineQosPolicyUnmanaged
        deadline;

        private LatencyBudgetQosPolicyUnmanaged
        latency_budget;

        private LivelinessQosPolicyUnmanaged
        liveliness;

        private ReliabilityQosPolicyUnmanaged
        reliability;

        private DestinationOrderQosPolicyUnmanaged
        destination_order;

        private HistoryQosPolicyUnmanaged
        history;

        private ResourceLimitsQosPolicyUnmanaged
        resource_limits;

        private TransportPriorityQosPolicyUnmanaged
        transport_priority;

        private LifespanQosPolicyUnmanaged
        lifespan;

        private OwnershipQosPolicyUnmanaged
        ownership;

        /// <summary>
        /// Declared before protocol even though its member id, 14, is higher than protocol's 13.
        /// </summary>
        private DataRepresentationQosPolicyUnmanaged
        data_representation;

        /// <summary>
        /// Native form of the single topic protocol flag defined earlier in this file; it is the
        /// last field and the last member in the array.
        /// </summary>
        private TopicProtocolQosPolicyUnmanaged
        protocol;

        /// <summary>
        /// Forwards a full destroy to the fifteen nested policy structs in declaration order.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // None of the fifteen members is optional, so an optionals-only pass has nothing to do
            // and returns before reaching any child.
            if (optionalsOnly) {
                return;
            }

            // optionalsOnly is false from here on, so each child receives a full destroy; the
            // protocol child's Destroy is empty.
            this.topic_data.Destroy(optionalsOnly);
            this.durability.Destroy(optionalsOnly);
            this.durability_service.Destroy(optionalsOnly);
            this.deadline.Destroy(optionalsOnly);
            this.latency_budget.Destroy(optionalsOnly);
            this.liveliness.Destroy(optionalsOnly);
            this.reliability.Destroy(optionalsOnly);
            this.destination_order.Destroy(optionalsOnly);
            this.history.Destroy(optionalsOnly);
            this.resource_limits.Destroy(optionalsOnly);
            this.transport_priority.Destroy(optionalsOnly);
            this.lifespan.Destroy(optionalsOnly);
            this.ownership.Destroy(optionalsOnly);
            this.data_representation.Destroy(optionalsOnly);
            this.protocol.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fills the managed TopicQos from native memory, one nested policy at a time, with
        /// keysOnly false for every child because none of the fifteen members is a key.
        /// </summary>
        public void FromNative(TopicQos sample, bool keysOnly = false) {
            this.topic_data.FromNative(sample.topic_data, false);
            this.durability.FromNative(sample.durability, false);
            this.durability_service.FromNative(sample.durability_service, false);
            this.deadline.FromNative(sample.deadline, false);
            this.latency_budget.FromNative(sample.latency_budget, false);
            this.liveliness.FromNative(sample.liveliness, false);
            this.reliability.FromNative(sample.reliability, false);
            this.destination_order.FromNative(sample.destination_order, false);
            this.history.FromNative(sample.history, false);
            this.resource_limits.FromNative(sample.resource_limits, false);
            this.transport_priority.FromNative(sample.transport_priority, false);
            this.lifespan.FromNative(sample.lifespan, false);
            this.ownership.FromNative(sample.ownership, false);
            this.data_representation.FromNative(sample.data_representation, false);
            // The topic protocol byte becomes a bool on the sample, with any nonzero value read as
            // true.
            this.protocol.FromNative(sample.protocol, false);
        }

        /// <summary>
        /// Initializes all fifteen nested structs with the caller's flags; for protocol the flags
        /// are ignored and the flag resets to false.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.topic_data.Initialize(allocatePointers, allocateMemory);
            this.durability.Initialize(allocatePointers, allocateMemory);
            this.durability_service.Initialize(allocatePointers, allocateMemory);
            this.deadline.Initialize(allocatePointers, allocateMemory);
            this.latency_budget.Initialize(allocatePointers, allocateMemory);
            this.liveliness.Initialize(allocatePointers, allocateMemory);
            this.reliability.Initialize(allocatePointers, allocateMemory);
            this.destination_order.Initialize(allocatePointers, allocateMemory);
            this.history.Initialize(allocatePointers, allocateMemory);
            this.resource_limits.Initialize(allocatePointers, allocateMemory);
            this.transport_priority.Initialize(allocatePointers, allocateMemory);
            this.lifespan.Initialize(allocatePointers, allocateMemory);
            this.ownership.Initialize(allocatePointers, allocateMemory);
            this.data_representation.Initialize(allocatePointers, allocateMemory);
            this.protocol.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies the managed TopicQos into this native struct, the reverse of FromNative; each
        /// child reads only its own member of the sample.
        /// </summary>
        public void ToNative(TopicQos sample, bool keysOnly = false) {
            this.topic_data.ToNative(sample.topic_data, false);
            this.durability.ToNative(sample.durability, false);
            this.durability_service.ToNative(sample.durability_service, false);
            this.deadline.ToNative(sample.deadline, false);
            this.latency_budget.ToNative(sample.latency_budget, false);
            this.liveliness.ToNative(sample.liveliness, false);
            this.reliability.ToNative(sample.reliability, false);
            this.destination_order.ToNative(sample.destination_order, false);
            this.history.ToNative(sample.history, false);
            this.resource_limits.ToNative(sample.resource_limits, false);
            this.transport_priority.ToNative(sample.transport_priority, false);
            this.lifespan.ToNative(sample.lifespan, false);
            this.ownership.ToNative(sample.ownership, false);
            this.data_representation.ToNative(sample.data_representation, false);
            // The topic protocol bool is written as byte 1 or 0.
            this.protocol.ToNative(sample.protocol, false);
        }
    }
}
/* Interpreted plugin ****************************************************************************/

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Dynamic type <see cref="T:TopicQos"/> plug-in implementation.
    /// </summary>
    /// See <see href="https://community.renlarex.com/static/documentation/connext-dds/7.3.0/doc/api/connext_dds/api_cpp2/structdds_1_1core_1_1xtypes_1_1TypePluginId.html"/>
    /// for a list of available plugins.
    internal class TopicQosPlugin :
    InterpretedTypePlugin<
    TopicQos, TopicQosUnmanaged> {

        /// <summary>
        /// Building the type here makes fifteen nested lookups, one per member, each through its
        /// policy's support singleton and with isPublic false.
        /// </summary>
        internal TopicQosPlugin()
        : base(
            "global::DDSMonitoring.TopicQos",
            false,
            TopicQosPlugin.CreateDynamicType(isPublic: false))
        {
        }

        /// <summary>
        /// Creates a new <see cref="T:Renlarex.Dds.Dynamic.DynamicType"/> instance that represents
        /// the type associated with the <see cref="T:TopicQosPlugin"/> type plug-in.
        /// </summary>
        /// <param name="isPublic">Whether the type must enable type discovery.</param>
        /// <returns>The created type.</returns>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // Every nested lookup below takes this same isPublic value, so the topic type and its
            // policy types are built under one setting.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Fifteen members with ids 0 to 14. The last two are listed with ids 14 then 13, so
            // the id and the array position differ for data_representation and protocol; under
            // Mutable extensibility the ids are what identify each member.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "topic_data",
                    type: TopicDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "durability",
                    type: DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "durability_service",
                    type: DurabilityServiceQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "deadline",
                    type: DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "latency_budget",
                    type: LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "liveliness",
                    type: LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "reliability",
                    type: ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 6,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "destination_order",
                    type: DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 7,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "history",
                    type: HistoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "resource_limits",
                    type: ResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 9,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "transport_priority",
                    type: TransportPriorityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 10,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "lifespan",
                    type: LifespanQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 11,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "ownership",
                    type: OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 12,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "data_representation",
                    type: DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 14,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "protocol",
                    type: TopicProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 13,
                    isKey: false,
                    isOptional: false,
                    isExternal: false)
            };

            // Mutable, like DomainParticipantQos: a new member needs an id outside 0 to 14, and an
            // existing id must keep meaning the same member for peers with other forms of this
            // type to match it.
            return typeSupportFactory.CreateTypeWithAccessInfo<TopicQosUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Mutable)
                .WithName("DDSMonitoring::TopicQos")
                .AddMembers(members));
        }
    }
}
