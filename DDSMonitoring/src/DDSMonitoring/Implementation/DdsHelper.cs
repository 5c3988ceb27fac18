/*
 * Describes a set of DDS QoS policy types to the middleware and moves their values between managed
 * objects and native memory. Each plugin class passes its base constructor a dynamic type from its
 * own static CreateDynamicType. That method asks the ServiceEnvironment for a type factory and
 * builds a struct, enum or alias from it. For structs and the alias, the type-support factory then
 * ties the result to an unmanaged struct. The unmanaged structs hold the native layout: ToNative
 * fills the struct from a managed sample, FromNative writes it back, Initialize resets every field
 * and Destroy frees what the fields own. Policies that contain thread settings embed
 * ThreadSettings_tUnmanaged by value and forward all four calls to it, so its cpu_list sequence is
 * set up and released through the containing policy.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypeHelper;
using Renlarex.Dds.Core;
using Renlarex.Dds.Util.TypeHelper;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

#pragma warning disable 612, 618
#pragma warning disable 162
#pragma warning disable 219

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Plugin for the participant resource-limits policy. It pairs the managed
    /// DomainParticipantResourceLimitsQosPolicy with the unmanaged layout named as the second type
    /// argument, which does the per-field copying. This class only supplies the type description,
    /// through its constructor and CreateDynamicType.
    /// </summary>
    internal class DomainParticipantResourceLimitsQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        DomainParticipantResourceLimitsQosPolicy,
        DomainParticipantResourceLimitsQosPolicyUnmanaged>
    {
        #region Constructors

        /// <summary>
        /// Gives the base the dotted .NET name of the managed type and a dynamic type built with
        /// isPublic false. The struct built below carries the different scoped name
        /// "DDSMonitoring::DomainParticipantResourceLimitsQosPolicy", so the two name forms are not
        /// interchangeable.
        /// </summary>
        internal DomainParticipantResourceLimitsQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.DomainParticipantResourceLimitsQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }

        #endregion
    
        #region DynamicType

        /// <summary>
        /// Builds the struct description of the resource-limits policy as 69 members with indices 0
        /// through 68, and returns it bound to the unmanaged layout. Nested member types are
        /// fetched from their support singletons with the same isPublic flag that picks the
        /// factory, so the whole type tree comes from one factory choice. Because the struct is
        /// declared Appendable, a new member belongs after index 68 and takes index 69, so existing
        /// members keep their positions.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory depends on isPublic. It supplies every primitive member type here and
            // also builds the struct at the end.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Used only in the final step, to wrap the finished struct with access information for
            // the unmanaged type.
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Each StructMember receives a name, a type and an index; the indices run 0 to 68 in
            // array order, and the three trailing flags are false for every member. Member types
            // fall into four groups: AllocationSettings_t (indices 0–16 and 62), Int32 for the
            // hash-bucket and length limits, Boolean at 41 and 42, the ignored-entity replacement
            // enum at 61, and UInt32 at 68.
            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember(
                    "local_writer_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_reader_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_publisher_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_subscriber_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    3,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_topic_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    4,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_writer_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    5,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_reader_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    6,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_participant_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    7,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "matching_writer_reader_pair_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    8,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "matching_reader_writer_pair_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    9,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "ignored_entity_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    10,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "content_filtered_topic_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    11,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "content_filter_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    12,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "read_condition_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    13,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "query_condition_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    14,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "outstanding_asynchronous_sample_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    15,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "flow_controller_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    16,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_writer_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    17,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_reader_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    18,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_publisher_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    19,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_subscriber_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    20,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "local_topic_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    21,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_writer_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    22,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_reader_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    23,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_participant_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    24,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "matching_writer_reader_pair_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    25,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "matching_reader_writer_pair_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    26,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "ignored_entity_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    27,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "content_filtered_topic_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    28,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "content_filter_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    29,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "flow_controller_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    30,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_gather_destinations",
                    factory.GetPrimitiveType<System.Int32>(),
                    31,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "participant_user_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    32,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "inter_participant_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    33,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "topic_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    34,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "publisher_group_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    35,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "subscriber_group_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    36,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "writer_user_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    37,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "reader_user_data_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    38,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_partitions",
                    factory.GetPrimitiveType<System.Int32>(),
                    39,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_partition_cumulative_characters",
                    factory.GetPrimitiveType<System.Int32>(),
                    40,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "default_partition_matches_all",
                    factory.GetPrimitiveType<System.Boolean>(),
                    41,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "allow_no_partitions",
                    factory.GetPrimitiveType<System.Boolean>(),
                    42,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "type_code_max_serialized_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    43,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "type_object_max_serialized_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    44,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "serialized_type_object_dynamic_allocation_threshold",
                    factory.GetPrimitiveType<System.Int32>(),
                    45,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "type_object_max_deserialized_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    46,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "deserialized_type_object_dynamic_allocation_threshold",
                    factory.GetPrimitiveType<System.Int32>(),
                    47,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "contentfilter_property_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    48,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "channel_seq_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    49,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "channel_filter_expression_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    50,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "participant_property_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    51,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "participant_property_string_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    52,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "writer_property_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    53,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "writer_property_string_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    54,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "reader_property_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    55,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "reader_property_string_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    56,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "plugin_info_parameter_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    57,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_endpoint_groups",
                    factory.GetPrimitiveType<System.Int32>(),
                    58,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_endpoint_group_cumulative_characters",
                    factory.GetPrimitiveType<System.Int32>(),
                    59,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "transport_info_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    60,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "ignored_entity_replacement_kind",
                    DomainParticipantResourceLimitsIgnoredEntityReplacementKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    61,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_topic_query_allocation",
                    AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    62,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "remote_topic_query_hash_buckets",
                    factory.GetPrimitiveType<System.Int32>(),
                    63,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "writer_data_tag_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    64,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "writer_data_tag_string_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    65,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "reader_data_tag_list_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    66,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "reader_data_tag_string_max_length",
                    factory.GetPrimitiveType<System.Int32>(),
                    67,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "shmem_ref_transfer_mode_max_segments",
                    factory.GetPrimitiveType<System.UInt32>(),
                    68,
                    false,
                    false,
                    false),};

            // Builds the struct in this order: start it, mark it Appendable, give it its scoped
            // name, add the members. CreateTypeWithAccessInfo then associates the result with
            // DomainParticipantResourceLimitsQosPolicyUnmanaged, the generic argument.
            return typeSupportFactory.CreateTypeWithAccessInfo
            <global::DDSMonitoring.Implementation.DomainParticipantResourceLimitsQosPolicyUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .WithName("DDSMonitoring::DomainParticipantResourceLimitsQosPolicy")
                    .AddMembers(members));
        }

        #endregion
    }

    /// <summary>
    /// Native counterpart of the ThreadSettingsKindMask alias. It is a single unsigned 32-bit
    /// value, so every operation is a plain copy or reset.
    /// </summary>
    public struct ThreadSettingsKindMaskUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        ThreadSettingsKindMask>
    {
        /// <summary>
        /// Raw mask bits. Both ToNative and FromNative transfer this value unchanged in each
        /// direction.
        /// </summary>
        private System.UInt32 Value;

        /// <summary>
        /// No-op, because a bare UInt32 owns no memory; optionalsOnly has nothing to act on.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
        }

        #region ITypePluginMap<ThreadSettingsKindMask> implementation
        /// <summary>
        /// Writes the native value into the managed sample. keysOnly is not consulted, since the
        /// single value is always copied.
        /// </summary>
        public void FromNative(
            ThreadSettingsKindMask sample,
            bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        /// <summary>
        /// Resets the value to zero. The allocation flags are ignored because there are no pointers
        /// or buffers to set up.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // UInt32.MinValue is 0, so a freshly initialized mask has no bits set.
            Value = System.UInt32.MinValue;
        }

        /// <summary>
        /// Takes the managed sample's Value as the native value, again ignoring keysOnly.
        /// </summary>
        public void ToNative(
            ThreadSettingsKindMask sample,
            bool keysOnly = false)
        {
            this.Value = sample.Value;
        }

        #endregion
    }

    /// <summary>
    /// Plugin that pairs the managed ThreadSettingsKindMask with the one-field unmanaged struct
    /// above.
    /// </summary>
    internal class ThreadSettingsKindMaskPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        ThreadSettingsKindMask,
        ThreadSettingsKindMaskUnmanaged>
    {
        #region Constructors

        /// <summary>
        /// Supplies the dotted managed name and the alias type built with isPublic false.
        /// </summary>
        internal ThreadSettingsKindMaskPlugin()
            : base(
                "global::DDSMonitoring.ThreadSettingsKindMask",
                false,
                CreateDynamicType(false))
        {
        }

        #endregion
    
        #region DynamicType

        /// <summary>
        /// Describes ThreadSettingsKindMask as an alias of UInt32 rather than a struct, bound to
        /// ThreadSettingsKindMaskUnmanaged. The alias name is passed without the "DDSMonitoring::"
        /// prefix that the struct and enum names in this file carry.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.
                CreateAliasWithAccessInfo
                <global::DDSMonitoring.Implementation.ThreadSettingsKindMaskUnmanaged>(
                factory,
                "ThreadSettingsKindMask",
                factory.GetPrimitiveType<System.UInt32>(),
                false);
        }

        #endregion
    }

    /// <summary>
    /// Plugin for the ThreadSettingsKind enum. EnumTypePlugin takes only the dynamic type, so no
    /// unmanaged struct is paired with it.
    /// </summary>
    internal class ThreadSettingsKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Builds the enum description with isPublic false and hands it to the base.
        /// </summary>
        public ThreadSettingsKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Declares six enumerators. Apart from 0, each value is a distinct power of two, and no
        /// enumerator has the value 4. Distinct single bits combine without overlap: FLOATING_POINT
        /// | REALTIME_PRIORITY is 1 | 8 = 9, and that value can be split back into exactly those
        /// two. The enum is marked Appendable, so new enumerators are added after the existing
        /// ones.
        /// </summary>
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return factory
                .BuildEnum()
                .WithName("DDSMonitoring::ThreadSettingsKind")
                .AddMember(new EnumMember("THREAD_SETTINGS_DEFAULT", 0))
                .AddMember(new EnumMember("THREAD_SETTINGS_FLOATING_POINT", 1))
                .AddMember(new EnumMember("THREAD_SETTINGS_STDIO", 2))
                .AddMember(new EnumMember("THREAD_SETTINGS_REALTIME_PRIORITY", 8))
                .AddMember(new EnumMember("THREAD_SETTINGS_PRIORITY_ENFORCE", 16))
                .AddMember(new EnumMember("THREAD_SETTINGS_CANCEL_ASYNCHRONOUS", 32))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .Create();
        }
    }

    /// <summary>
    /// Plugin for the CPU rotation enum used by the cpu_rotation member of the thread settings.
    /// </summary>
    internal class ThreadSettingsCpuRotationKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Builds the rotation enum with isPublic false for the base.
        /// </summary>
        public ThreadSettingsCpuRotationKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Declares two enumerators, 0 and 1. Zero is THREAD_SETTINGS_CPU_NO_ROTATION, so a
        /// zero-filled or default value corresponds to no rotation.
        /// </summary>
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return factory
                .BuildEnum()
                .WithName("DDSMonitoring::ThreadSettingsCpuRotationKind")
                .AddMember(new EnumMember("THREAD_SETTINGS_CPU_NO_ROTATION", 0))
                .AddMember(new EnumMember("THREAD_SETTINGS_CPU_RR_ROTATION", 1))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .Create();
        }
    }

    /// <summary>
    /// Native layout of ThreadSettings_t. Its field names and order match the five members declared
    /// in ThreadSettings_tPlugin.CreateDynamicType.
    /// </summary>
    public struct ThreadSettings_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        ThreadSettings_t>
    {
        /// <summary>
        /// Stored as the UInt32 behind the ThreadSettingsKindMask alias, copied directly to and
        /// from the sample.
        /// </summary>
        private System.UInt32 mask;
        private System.Int32 priority;
        private System.Int32 stack_size;
        /// <summary>
        /// The only field here that owns storage. Initialize sets it up, ToNative and FromNative
        /// move elements through it, and Destroy releases it.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq cpu_list;
        /// <summary>
        /// Kept as the managed enum type itself, so both copy directions are a direct assignment
        /// with no conversion.
        /// </summary>
        private ThreadSettingsCpuRotationKind cpu_rotation;

        /// <summary>
        /// Only cpu_list needs releasing. Unlike the policy structs below, this method does not
        /// return early on optionalsOnly; it passes the flag down to the sequence.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            this.cpu_list.Destroy(optionalsOnly);
        }

        #region ITypePluginMap<ThreadSettings_t> implementation
        /// <summary>
        /// Copies scalars into the sample and has the native sequence fill the sample's cpu_list.
        /// The keysOnly argument is not used.
        /// </summary>
        public void FromNative(
            ThreadSettings_t sample,
            bool keysOnly = false)
        {
            sample.mask = this.mask;
            sample.priority = this.priority;
            sample.stack_size = this.stack_size;
            // The cast names Int32 as the element type for the native-to-managed sequence copy.
            // The type argument must agree with the Int32 element type declared for cpu_list in
            // the dynamic type.
            this.cpu_list.FromNative<System.Int32>((Renlarex.Types.Sequence<System.Int32>)sample.cpu_list);
            sample.cpu_rotation = this.cpu_rotation;
        }

        /// <summary>
        /// Zeroes the scalars and prepares the sequence. Only allocateMemory reaches cpu_list;
        /// allocatePointers is not used here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            mask = System.UInt32.MinValue;
            priority = 0;
            stack_size = 0;
            // 1024 is the same bound given to cpu_list in CreateDynamicType, so a change to the
            // sequence bound must be made in both places.
            cpu_list.Initialize<System.Int32>(1024, 1024, allocateMemory);
            // default() of an enum is its zero value, which the dynamic enum names
            // THREAD_SETTINGS_CPU_NO_ROTATION.
            cpu_rotation = default(global::DDSMonitoring.ThreadSettingsCpuRotationKind);
        }

        /// <summary>
        /// Mirror of FromNative: scalars are assigned from the sample, and the sequence copies the
        /// sample's Int32 elements into native storage.
        /// </summary>
        public void ToNative(
            ThreadSettings_t sample,
            bool keysOnly = false)
        {
            this.mask = sample.mask;
            this.priority = sample.priority;
            this.stack_size = sample.stack_size;
            // Uses the same Int32 cast as FromNative, so both directions treat cpu_list as a
            // sequence of 32-bit integers.
            this.cpu_list.ToNative<System.Int32>((Renlarex.Types.Sequence<System.Int32>)sample.cpu_list);
            this.cpu_rotation = sample.cpu_rotation;
        }

        #endregion
    }

    /// <summary>
    /// Plugin that pairs the managed ThreadSettings_t with ThreadSettings_tUnmanaged.
    /// </summary>
    internal class ThreadSettings_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        ThreadSettings_t,
        ThreadSettings_tUnmanaged>
    {
        #region Constructors

        /// <summary>
        /// Passes the dotted managed name and the struct built with isPublic false.
        /// </summary>
        internal ThreadSettings_tPlugin()
            : base(
                "global::DDSMonitoring.ThreadSettings_t",
                false,
                CreateDynamicType(false))
        {
        }

        #endregion
    
        #region DynamicType

        /// <summary>
        /// Describes ThreadSettings_t as an Appendable struct of five members, indices 0 to 4. The
        /// mask and cpu_rotation members take their types from the support singletons, so they are
        /// described as the alias and the enum rather than as plain integers. cpu_list is described
        /// as a sequence of Int32 bounded at 1024.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member order and indices follow the field order of ThreadSettings_tUnmanaged: mask,
            // priority, stack_size, cpu_list, cpu_rotation.
            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember(
                    "mask",
                    ThreadSettingsKindMaskSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "priority",
                    factory.GetPrimitiveType<System.Int32>(),
                    1,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "stack_size",
                    factory.GetPrimitiveType<System.Int32>(),
                    2,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "cpu_list",
                    typeSupportFactory.CreateSequenceWithAccessInfo
                    (
                        factory,
                        factory.GetPrimitiveType<System.Int32>(),
                        1024),
                    3,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "cpu_rotation",
                    ThreadSettingsCpuRotationKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    4,
                    false,
                    false,
                    false),};

            // Wraps the struct so that it is associated with ThreadSettings_tUnmanaged. Appendable
            // means later members go after cpu_rotation, at index 5.
            return typeSupportFactory.CreateTypeWithAccessInfo
            <global::DDSMonitoring.Implementation.ThreadSettings_tUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .WithName("DDSMonitoring::ThreadSettings_t")
                    .AddMembers(members));
        }

        #endregion
    }

    /// <summary>
    /// Native layout of EventQosPolicy: embedded thread settings followed by two counts.
    /// </summary>
    public struct EventQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        EventQosPolicy>
    {
        /// <summary>
        /// Held by value. Because the calls below go through the field itself, they update this
        /// stored copy; calling them on a local copy would leave the field's cpu_list untouched.
        /// </summary>
        private ThreadSettings_tUnmanaged thread;
        private System.Int32 initial_count;
        private System.Int32 max_count;

        /// <summary>
        /// Frees the embedded thread settings, and through them cpu_list.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            // When only optionals are to be freed, nothing happens, because none of this struct's
            // members are declared optional. As a result, thread.Destroy is only reached with
            // optionalsOnly false.
            if(optionalsOnly)
                return;
            this.thread.Destroy(optionalsOnly);
        }

        #region ITypePluginMap<EventQosPolicy> implementation
        /// <summary>
        /// Fills the sample's thread settings first, then the counts. The nested call always passes
        /// keysOnly false, whatever the caller passed.
        /// </summary>
        public void FromNative(
            EventQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.FromNative(sample.thread, false);
            sample.initial_count = this.initial_count;
            sample.max_count = this.max_count;
        }

        /// <summary>
        /// Passes both allocation flags to the thread settings, where allocateMemory decides how
        /// cpu_list is set up. The counts are reset to 0.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            thread.Initialize(allocatePointers, allocateMemory);
            initial_count = 0;
            max_count = 0;
        }

        /// <summary>
        /// Copies the sample's thread settings into the embedded struct with keysOnly false, then
        /// assigns the two counts.
        /// </summary>
        public void ToNative(
            EventQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.ToNative(sample.thread, false);
            this.initial_count = sample.initial_count;
            this.max_count = sample.max_count;
        }

        #endregion
    }

    /// <summary>
    /// Plugin that pairs the managed EventQosPolicy with EventQosPolicyUnmanaged.
    /// </summary>
    internal class EventQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        EventQosPolicy,
        EventQosPolicyUnmanaged>
    {
        #region Constructors

        /// <summary>
        /// Passes the dotted managed name and the struct built with isPublic false.
        /// </summary>
        internal EventQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.EventQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }

        #endregion
    
        #region DynamicType

        /// <summary>
        /// Describes EventQosPolicy as three members: the thread settings type from its support
        /// singleton, then two Int32 counts at indices 1 and 2.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember(
                    "thread",
                    ThreadSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "initial_count",
                    factory.GetPrimitiveType<System.Int32>(),
                    1,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_count",
                    factory.GetPrimitiveType<System.Int32>(),
                    2,
                    false,
                    false,
                    false),};

            // This policy is declared Mutable, unlike the Appendable thread settings it contains.
            // Under that extensibility kind, members are identified individually rather than by
            // position alone.
            return typeSupportFactory.CreateTypeWithAccessInfo
            <global::DDSMonitoring.Implementation.EventQosPolicyUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName("DDSMonitoring::EventQosPolicy")
                    .AddMembers(members));
        }

        #endregion
    }

    /// <summary>
    /// Native layout of ReceiverPoolQosPolicy: embedded thread settings, four Int32 settings and a
    /// timestamp flag.
    /// </summary>
    public struct ReceiverPoolQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        ReceiverPoolQosPolicy>
    {
        private ThreadSettings_tUnmanaged thread;
        private System.Int32 initial_receive_threads;
        private System.Int32 max_receive_threads;
        private System.Int32 buffer_size;
        private System.Int32 buffer_alignment;
        /// <summary>
        /// The flag is stored as a byte in native memory but exposed as a bool on the managed
        /// sample. The two copy methods convert between the two forms.
        /// </summary>
        private System.Byte is_timestamp_enabled;

        /// <summary>
        /// Follows the same rule as EventQosPolicyUnmanaged: no work when optionalsOnly is true,
        /// otherwise the thread settings release cpu_list.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            if(optionalsOnly)
                return;
            this.thread.Destroy(optionalsOnly);
        }

        #region ITypePluginMap<ReceiverPoolQosPolicy> implementation
        /// <summary>
        /// Fills the nested thread settings first with keysOnly false, then the four integers, then
        /// the converted flag.
        /// </summary>
        public void FromNative(
            ReceiverPoolQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.FromNative(sample.thread, false);
            sample.initial_receive_threads = this.initial_receive_threads;
            sample.max_receive_threads = this.max_receive_threads;
            sample.buffer_size = this.buffer_size;
            sample.buffer_alignment = this.buffer_alignment;
            // Convert.ToBoolean on a byte yields true for any nonzero value. A stored 2 reads as
            // true, and only 0 reads as false.
            sample.is_timestamp_enabled = System.Convert.ToBoolean(this.is_timestamp_enabled);
        }

        /// <summary>
        /// Forwards both allocation flags to the thread settings, then resets the four integers and
        /// the flag to zero.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            thread.Initialize(allocatePointers, allocateMemory);
            initial_receive_threads = 0;
            max_receive_threads = 0;
            buffer_size = 0;
            buffer_alignment = 0;
            // Byte.MinValue is 0, which FromNative reads back as false.
            is_timestamp_enabled = System.Byte.MinValue;
        }

        /// <summary>
        /// Copies the nested thread settings and the integers from the sample, then encodes the
        /// flag.
        /// </summary>
        public void ToNative(
            ReceiverPoolQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.ToNative(sample.thread, false);
            this.initial_receive_threads = sample.initial_receive_threads;
            this.max_receive_threads = sample.max_receive_threads;
            this.buffer_size = sample.buffer_size;
            this.buffer_alignment = sample.buffer_alignment;
            // Convert.ToByte on a bool gives 1 for true and 0 for false. A native 2 read and then
            // written back therefore becomes 1.
            this.is_timestamp_enabled = System.Convert.ToByte(sample.is_timestamp_enabled);
        }

        #endregion
    }

    /// <summary>
    /// Plugin that pairs the managed ReceiverPoolQosPolicy with ReceiverPoolQosPolicyUnmanaged.
    /// </summary>
    internal class ReceiverPoolQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        ReceiverPoolQosPolicy,
        ReceiverPoolQosPolicyUnmanaged>
    {
        #region Constructors

        /// <summary>
        /// Passes the dotted managed name and the struct built with isPublic false.
        /// </summary>
        internal ReceiverPoolQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.ReceiverPoolQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }

        #endregion
    
        #region DynamicType

        /// <summary>
        /// Describes six members, indices 0 to 5. is_timestamp_enabled is typed Boolean here, even
        /// though the unmanaged field holding it is a byte.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new Renlarex.Types.Dynamic.StructMember[]{
                new Renlarex.Types.Dynamic.StructMember(
                    "thread",
                    ThreadSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "initial_receive_threads",
                    factory.GetPrimitiveType<System.Int32>(),
                    1,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "max_receive_threads",
                    factory.GetPrimitiveType<System.Int32>(),
                    2,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "buffer_size",
                    factory.GetPrimitiveType<System.Int32>(),
                    3,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "buffer_alignment",
                    factory.GetPrimitiveType<System.Int32>(),
                    4,
                    false,
                    false,
                    false),
    
                new Renlarex.Types.Dynamic.StructMember(
                    "is_timestamp_enabled",
                    factory.GetPrimitiveType<System.Boolean>(),
                    5,
                    false,
                    false,
                    false),};

            // Declared Mutable, like EventQosPolicy, and bound to ReceiverPoolQosPolicyUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo
            <global::DDSMonitoring.Implementation.ReceiverPoolQosPolicyUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName("DDSMonitoring::ReceiverPoolQosPolicy")
                    .AddMembers(members));
        }

        #endregion
    }

    /// <summary>
    /// Native layout of DatabaseQosPolicy: embedded thread settings, three durations and five Int32
    /// settings. Each nested struct receives the same four lifecycle calls as the outer struct.
    /// </summary>
    public struct DatabaseQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        DatabaseQosPolicy>
    {
        private ThreadSettings_tUnmanaged thread;
        /// <summary>
        /// Each duration is an unmanaged struct of its own, held by value like thread. Initialize,
        /// ToNative, FromNative and Destroy are forwarded to each one.
        /// </summary>
        private Duration_tUnmanaged shutdown_timeout;
        private Duration_tUnmanaged cleanup_period;
        private Duration_tUnmanaged shutdown_cleanup_period;
        private System.Int32 initial_records;
        private System.Int32 max_skiplist_level;
        private System.Int32 table_allocation_block_size;
        private System.Int32 max_weak_references;
        private System.Int32 initial_weak_references;

        /// <summary>
        /// Releases the four nested structs in declaration order. The five integers own nothing.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            // Returns early, as in the other policy structs, so the nested Destroy calls below run
            // only with optionalsOnly false.
            if(optionalsOnly)
                return;
            this.thread.Destroy(optionalsOnly);
            this.shutdown_timeout.Destroy(optionalsOnly);
            this.cleanup_period.Destroy(optionalsOnly);
            this.shutdown_cleanup_period.Destroy(optionalsOnly);
        }

        #region ITypePluginMap<DatabaseQosPolicy> implementation
        /// <summary>
        /// Fills the four nested structs with keysOnly false, then assigns the five integers. Every
        /// statement writes a different member, so their order does not affect the result.
        /// </summary>
        public void FromNative(
            DatabaseQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.FromNative(sample.thread, false);
            this.shutdown_timeout.FromNative(sample.shutdown_timeout, false);
            this.cleanup_period.FromNative(sample.cleanup_period, false);
            this.shutdown_cleanup_period.FromNative(sample.shutdown_cleanup_period, false);
            sample.initial_records = this.initial_records;
            sample.max_skiplist_level = this.max_skiplist_level;
            sample.table_allocation_block_size = this.table_allocation_block_size;
            sample.max_weak_references = this.max_weak_references;
            sample.initial_weak_references = this.initial_weak_references;
        }

        /// <summary>
        /// Forwards both allocation flags to the thread settings and to each duration, then resets
        /// the five integers to 0.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            thread.Initialize(allocatePointers, allocateMemory);
            shutdown_timeout.Initialize(allocatePointers, allocateMemory);
            cleanup_period.Initialize(allocatePointers, allocateMemory);
            shutdown_cleanup_period.Initialize(allocatePointers, allocateMemory);
            initial_records = 0;
            max_skiplist_level = 0;
            table_allocation_block_size = 0;
            max_weak_references = 0;
            initial_weak_references = 0;
        }

        /// <summary>
        /// Copies from the sample in the same member order FromNative uses, passing keysOnly false
        /// to each nested struct regardless of the caller's value.
        /// </summary>
        public void ToNative(
            DatabaseQosPolicy sample,
            bool keysOnly = false)
        {
            this.thread.ToNative(sample.thread, false);
            this.shutdown_timeout.ToNative(sample.shutdown_timeout, false);
            this.cleanup_period.ToNative(sample.cleanup_period, false);
            this.shutdown_cleanup_period.ToNative(sample.shutdown_cleanup_period, false);
            this.initial_records = sample.initial_records;
            this.max_skiplist_level = sample.max_skiplist_level;
            this.table_allocation_block_size = sample.table_allocation_block_size;
            this.max_weak_references = sample.max_weak_references;
            this.initial_weak_references = sample.initial_weak_references;
        }

        #endregion
    }
}
