/*
 * Converts monitoring QoS data between managed objects and the native layout used by the DDS
 * type-plugin layer, and describes each type's structure to that layer. Each managed type is
 * paired with an unmanaged struct whose Initialize, ToNative, FromNative and Destroy methods walk
 * the fields in declaration order. Nested struct members are handled by calling the same method on
 * the nested unmanaged struct, so one call on an outer type recurses through every level. The
 * plugin classes build a DynamicType that lists each member's name, type, id and bounds, and this
 * description is handed to the plugin base class when the plugin is constructed.
 */
namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of GUID_t, holding a single fixed-length byte array of 16 elements; the length
    /// 16 here matches the array dimension declared in GUID_tPlugin.CreateDynamicType.
    /// </summary>
    public struct GUID_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<GUID_t>
    {
        /// <summary>
        /// Native storage for the managed value member; every method below passes the same element
        /// type and length to it.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedArray value;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // Unlike the larger structs in this namespace, this one does not return early when
            // optionalsOnly is true; it passes the flag on to the array and lets the array decide
            // what to release.
            this.value.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            GUID_t sample,
            global::System.Boolean keysOnly = false)
        {
            // keysOnly is ignored: GUID_t is registered with isKeyed false and its only member is
            // not a key, so the whole 16-byte array is always converted.
            this.value.FromNative<global::System.Byte>(sample.value, 16);
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // allocatePointers is not used; only allocateMemory reaches the array, together with
            // the element type and the fixed length 16.
            this.value.Initialize<global::System.Byte>(16, allocateMemory);
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            GUID_t sample,
            global::System.Boolean keysOnly = false)
        {
            // Hands the managed value array and the fixed length 16 to the native array. Nothing
            // here checks the managed array's length before the call.
            this.value.ToNative<global::System.Byte>(sample.value, 16);
        }
    }

    /// <summary>
    /// Registers GUID_t with the plugin layer, linking the managed GUID_t to its GUID_tUnmanaged
    /// native form.
    /// </summary>
    internal class GUID_tPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<GUID_t, GUID_tUnmanaged>
    {
        /// <summary>
        /// Passes isPublic false, so the type built for the plugin uses the factory returned by
        /// GetTypeFactory(false) rather than the default factory that the public static call uses.
        /// </summary>
        internal GUID_tPlugin() : base(name: "global::DDSMonitoring.GUID_t",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds the type description from a single member, value, which is an array of 16 bytes
        /// with id 0. It is neither a key nor optional.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory depends on isPublic, so the same structure can be built from either
            // factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // The type-support factory adds the access information that lets the plugin layer
            // reach members through the unmanaged struct.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // CreateArrayWithAccessInfo takes its dimensions as a UInt32 array; here there is one
            // dimension of 16, so the type is a one-dimensional array of 16 bytes.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "value",
                    type: tsFactory.CreateArrayWithAccessInfo<global::System.Byte>(factory,
                                                              factory.GetPrimitiveType<global::System.Byte>(),
                                                              new global::System.UInt32[1]{16}),
                    id : 0,
                    isKey : false,
                    isOptional : false),
            };


            // Final extensibility, in the OMG XTypes sense, means the member list cannot be
            // extended while staying compatible, so changing value's size or adding members
            // produces an incompatible type.
            return tsFactory.CreateTypeWithAccessInfo<GUID_tUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Final)
                .WithName("DDSMonitoring::GUID_t")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of DataWriterProtocolQosPolicy. Nested policy members are held as their own
    /// unmanaged structs, and booleans are held as single bytes. The fields follow the same order
    /// as the members listed in DataWriterProtocolQosPolicyPlugin.CreateDynamicType.
    /// </summary>
    public struct DataWriterProtocolQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DataWriterProtocolQosPolicy>
    {
        /// <summary>
        /// This nested GUID_t is converted by GUID_tUnmanaged's own methods, which each method
        /// below calls.
        /// </summary>
        private GUID_tUnmanaged virtual_guid;
        private global::System.UInt32 rtps_object_id;
        /// <summary>
        /// Boolean members are stored as bytes. ToNative writes 1 or 0, and FromNative treats any
        /// nonzero byte as true.
        /// </summary>
        private System.Byte push_on_write;
        private System.Byte disable_positive_acks;
        private System.Byte disable_inline_keyhash;
        private System.Byte serialize_key_with_dispose;
        private System.Byte propagate_app_ack_with_no_response;
        private RtpsReliableWriterProtocol_tUnmanaged rtps_reliable_writer;
        private SequenceNumber_tUnmanaged initial_virtual_sequence_number;
        private System.Byte vendor_specific_entity;
        private System.Byte meta_entity;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // No member of this type is declared optional, so a request to free only optional
            // members has nothing to release and returns at once.
            if (optionalsOnly)
            {
                return;
            }

            // Only the three nested structs can own extra memory; the integer and byte fields need
            // no release.
            this.virtual_guid.Destroy(optionalsOnly);
            this.rtps_reliable_writer.Destroy(optionalsOnly);
            this.initial_virtual_sequence_number.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            DataWriterProtocolQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // Nested members are converted with keysOnly false because the type is not keyed, so
            // the keysOnly argument of this method is never used.
            this.virtual_guid.FromNative(sample.virtual_guid, false);
            sample.rtps_object_id = this.rtps_object_id;
            // Convert.ToBoolean on a byte returns true for any nonzero value. For example, a
            // native value of 2 reads back as true and is written out again as 1 by ToNative.
            sample.push_on_write = System.Convert.ToBoolean(this.push_on_write);
            sample.disable_positive_acks = System.Convert.ToBoolean(this.disable_positive_acks);
            sample.disable_inline_keyhash = System.Convert.ToBoolean(this.disable_inline_keyhash);
            sample.serialize_key_with_dispose = System.Convert.ToBoolean(this.serialize_key_with_dispose);
            sample.propagate_app_ack_with_no_response = System.Convert.ToBoolean(this.propagate_app_ack_with_no_response);
            this.rtps_reliable_writer.FromNative(sample.rtps_reliable_writer, false);
            this.initial_virtual_sequence_number.FromNative(sample.initial_virtual_sequence_number, false);
            sample.vendor_specific_entity = System.Convert.ToBoolean(this.vendor_specific_entity);
            sample.meta_entity = System.Convert.ToBoolean(this.meta_entity);
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // Scalars are reset to 0, which for the byte flags means false. Nested structs receive
            // both flags so they can set up their own storage.
            this.virtual_guid.Initialize(allocatePointers, allocateMemory);
            this.rtps_object_id = 0;
            this.push_on_write = 0;
            this.disable_positive_acks = 0;
            this.disable_inline_keyhash = 0;
            this.serialize_key_with_dispose = 0;
            this.propagate_app_ack_with_no_response = 0;
            this.rtps_reliable_writer.Initialize(allocatePointers, allocateMemory);
            this.initial_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
            this.vendor_specific_entity = 0;
            this.meta_entity = 0;
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            DataWriterProtocolQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // Members are written in the same order as FromNative reads them; nested structs
            // convert themselves from the matching member of sample.
            this.virtual_guid.ToNative(sample.virtual_guid, false);
            this.rtps_object_id = sample.rtps_object_id;
            // Convert.ToByte maps true to 1 and false to 0, so only these two byte values are ever
            // written here.
            this.push_on_write = System.Convert.ToByte(sample.push_on_write);
            this.disable_positive_acks = System.Convert.ToByte(sample.disable_positive_acks);
            this.disable_inline_keyhash = System.Convert.ToByte(sample.disable_inline_keyhash);
            this.serialize_key_with_dispose = System.Convert.ToByte(sample.serialize_key_with_dispose);
            this.propagate_app_ack_with_no_response = System.Convert.ToByte(sample.propagate_app_ack_with_no_response);
            this.rtps_reliable_writer.ToNative(sample.rtps_reliable_writer, false);
            this.initial_virtual_sequence_number.ToNative(sample.initial_virtual_sequence_number, false);
            this.vendor_specific_entity = System.Convert.ToByte(sample.vendor_specific_entity);
            this.meta_entity = System.Convert.ToByte(sample.meta_entity);
        }
    }

    internal class DataWriterProtocolQosPolicyPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DataWriterProtocolQosPolicy, DataWriterProtocolQosPolicyUnmanaged>
    {
        /// <summary>
        /// The type is built with isPublic false, and that flag is passed on to each nested type
        /// lookup in CreateDynamicType.
        /// </summary>
        internal DataWriterProtocolQosPolicyPlugin() : base(name: "global::DDSMonitoring.DataWriterProtocolQosPolicy",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        } 
        /// <summary>
        /// Nested member types are fetched through the Support singletons with the same isPublic
        /// flag, so the outer and nested types come from the same factory choice.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member ids are not in list order: propagate_app_ack_with_no_response has id 9
            // although it comes fifth, and meta_entity has id 10. Because the struct is Mutable,
            // the ids identify the members, so they must stay as they are even if the list is
            // reordered.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "virtual_guid",
                    type : global::DDSMonitoring.GUID_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id : 0,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "rtps_object_id",
                    type : factory.GetPrimitiveType<global::System.UInt32>(),
                    id : 1,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "push_on_write",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 2,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "disable_positive_acks",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 3,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "disable_inline_keyhash",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 4,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "serialize_key_with_dispose",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 5,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "propagate_app_ack_with_no_response",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 9,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "rtps_reliable_writer",
                    type : global::DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id : 6,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "initial_virtual_sequence_number",
                    type : global::DDSMonitoring.SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id : 7,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "vendor_specific_entity",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 8,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "meta_entity",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 10,
                    isKey : false,
                    isOptional : false),
            };


            // Mutable extensibility lets the type match peers whose member set differs, with
            // members matched by id rather than by position.
            return tsFactory.CreateTypeWithAccessInfo<DataWriterProtocolQosPolicyUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("DDSMonitoring::DataWriterProtocolQosPolicy")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of TransportSelectionQosPolicy: one bounded sequence of bounded strings.
    /// </summary>
    public struct TransportSelectionQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportSelectionQosPolicy>
    {
        /// <summary>
        /// A string sequence whose bounds, passed in Initialize and ToNative, repeat the
        /// 128-string, 128-character limits declared in CreateDynamicType.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq enabled_transports;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // The sequence is not optional, so there is nothing to free when only optional members
            // are being released.
            if (optionalsOnly)
            {
                return;
            }

            // The string sequence's Destroy takes no argument, unlike the nested struct Destroy
            // calls elsewhere in this namespace.
            this.enabled_transports.Destroy();
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            TransportSelectionQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // keysOnly is ignored; the whole sequence is always converted.
            this.enabled_transports.FromNative(sample.enabled_transports);
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // allocatePointers is not passed on; only allocateMemory decides whether storage is
            // reserved for the sequence.
            this.enabled_transports.Initialize(128, 128, 128, allocateMemory);
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            TransportSelectionQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // The 128 passed here repeats the string bound declared for the member type in
            // CreateDynamicType.
            this.enabled_transports.ToNative(sample.enabled_transports, 128);
        }
    }

    /// <summary>
    /// Registers TransportSelectionQosPolicy with the plugin layer; the type it builds has a single
    /// member.
    /// </summary>
    internal class TransportSelectionQosPolicyPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportSelectionQosPolicy, TransportSelectionQosPolicyUnmanaged>
    {
        internal TransportSelectionQosPolicyPlugin() : base(name: "global::DDSMonitoring.TransportSelectionQosPolicy",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The member is a sequence of at most 128 elements, each a string bounded to 128
            // characters.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "enabled_transports",
                    type: tsFactory.CreateSequenceWithAccessInfo(factory,
                                                             factory.CreateString(128),
                                                             128),
                    id : 0,
                    isKey : false,
                    isOptional : false),
            };


            // Appendable extensibility allows members to be added only at the end, so any new
            // member must go after enabled_transports.
            return tsFactory.CreateTypeWithAccessInfo<TransportSelectionQosPolicyUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::TransportSelectionQosPolicy")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of BatchQosPolicy: integer limits copied as they are, two nested Duration_t
    /// structs, and two boolean flags stored as bytes.
    /// </summary>
    public struct BatchQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<BatchQosPolicy>
    {
        /// <summary>
        /// The boolean is stored as a byte and converted with Convert.ToByte and Convert.ToBoolean,
        /// as in the other policies.
        /// </summary>
        private System.Byte enable;
        private System.Int32 max_data_bytes;
        private System.Int32 max_meta_data_bytes;
        private global::System.Int32 max_samples;
        /// <summary>
        /// Both delay fields use Duration_tUnmanaged, so Initialize, ToNative, FromNative and
        /// Destroy all recurse into it.
        /// </summary>
        private Duration_tUnmanaged max_flush_delay;
        private Duration_tUnmanaged source_timestamp_resolution;
        private System.Byte thread_safe_write;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // No member is optional, so the optional-only release has nothing to do.
            if (optionalsOnly)
            {
                return;
            }

            // Only the two nested durations are passed to Destroy, since the integer and byte
            // fields own no extra memory.
            this.max_flush_delay.Destroy(optionalsOnly);
            this.source_timestamp_resolution.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            BatchQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // Integer limits are copied without any range check, so negative values pass through
            // unchanged in both directions.
            sample.enable = System.Convert.ToBoolean(this.enable);
            sample.max_data_bytes = this.max_data_bytes;
            sample.max_meta_data_bytes = this.max_meta_data_bytes;
            sample.max_samples = this.max_samples;
            this.max_flush_delay.FromNative(sample.max_flush_delay, false);
            this.source_timestamp_resolution.FromNative(sample.source_timestamp_resolution, false);
            sample.thread_safe_write = System.Convert.ToBoolean(this.thread_safe_write);
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // All integer limits start at 0, and both flags start as 0, which reads back as false.
            this.enable = 0;
            this.max_data_bytes = 0;
            this.max_meta_data_bytes = 0;
            this.max_samples = 0;
            this.max_flush_delay.Initialize(allocatePointers, allocateMemory);
            this.source_timestamp_resolution.Initialize(allocatePointers, allocateMemory);
            this.thread_safe_write = 0;
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            BatchQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            // Mirrors FromNative field by field; a true flag becomes 1 and a false flag becomes 0.
            this.enable = System.Convert.ToByte(sample.enable);
            this.max_data_bytes = sample.max_data_bytes;
            this.max_meta_data_bytes = sample.max_meta_data_bytes;
            this.max_samples = sample.max_samples;
            this.max_flush_delay.ToNative(sample.max_flush_delay, false);
            this.source_timestamp_resolution.ToNative(sample.source_timestamp_resolution, false);
            this.thread_safe_write = System.Convert.ToByte(sample.thread_safe_write);
        }
    }

    internal class BatchQosPolicyPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<BatchQosPolicy, BatchQosPolicyUnmanaged>
    {
        internal BatchQosPolicyPlugin() : base(name: "global::DDSMonitoring.BatchQosPolicy",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member ids 0 to 6 follow the list order, and both duration members use the same
            // Duration_t type description.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "enable",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 0,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "max_data_bytes",
                    type : factory.GetPrimitiveType<global::System.Int32>(),
                    id : 1,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "max_meta_data_bytes",
                    type : factory.GetPrimitiveType<global::System.Int32>(),
                    id : 2,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "max_samples",
                    type : factory.GetPrimitiveType<global::System.Int32>(),
                    id : 3,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "max_flush_delay",
                    type : global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id : 4,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "source_timestamp_resolution",
                    type : global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id : 5,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "thread_safe_write",
                    type : factory.GetPrimitiveType<global::System.Boolean>(),
                    id : 6,
                    isKey : false,
                    isOptional : false),
            };


            // Appendable extensibility means new members may only be appended after
            // thread_safe_write.
            return tsFactory.CreateTypeWithAccessInfo<BatchQosPolicyUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::BatchQosPolicy")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of TransportMulticastSettings_t: a bounded string sequence, a string bounded to
    /// 40 characters and an integer port.
    /// </summary>
    public struct TransportMulticastSettings_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportMulticastSettings_t>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq transports;
        /// <summary>
        /// The 40 used in Initialize and ToNative matches the CreateString(40) bound declared in
        /// the type description.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString receive_address;
        private global::System.Int32 receive_port;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // None of the three members is optional, so the optional-only release returns at once.
            if (optionalsOnly)
            {
                return;
            }

            this.transports.Destroy();
            this.receive_address.Destroy();
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            TransportMulticastSettings_t sample,
            global::System.Boolean keysOnly = false)
        {
            // The sequence writes into sample.transports, while the string's FromNative returns a
            // new value that is assigned to the sample.
            this.transports.FromNative(sample.transports);
            sample.receive_address = this.receive_address.FromNative();
            sample.receive_port = this.receive_port;
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            this.transports.Initialize(128, 128, 128, allocateMemory);
            // The string is set up with the 40-character bound and the sequence with the same 128
            // limits as TransportSelectionQosPolicy. The port starts at 0.
            this.receive_address.Initialize(40, allocateMemory);
            this.receive_port = 0;
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            TransportMulticastSettings_t sample,
            global::System.Boolean keysOnly = false)
        {
            // transports is converted before receive_address is checked, so when the check below
            // throws, the sequence has already been written into native memory.
            this.transports.ToNative(sample.transports, 128);
            // A null receive_address is rejected because the member is not optional; the native
            // string conversion is never reached with null.
            if (sample.receive_address == null)
            {
                throw new System.ArgumentNullException("receive_address", "Non-optional string receive_address cannot be null.");
            }
            // The 40 passed here is the same bound declared in CreateDynamicType.
            this.receive_address.ToNative(sample.receive_address, 40);
            this.receive_port = sample.receive_port;
        }
    }

    internal class TransportMulticastSettings_tPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportMulticastSettings_t, TransportMulticastSettings_tUnmanaged>
    {
        internal TransportMulticastSettings_tPlugin() : base(name: "global::DDSMonitoring.TransportMulticastSettings_t",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 2 follow list order: a sequence of up to 128 strings of 128 characters, a
            // 40-character string, and an Int32.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "transports",
                    type: tsFactory.CreateSequenceWithAccessInfo(factory,
                                                             factory.CreateString(128),
                                                             128),
                    id : 0,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "receive_address",
                    type: factory.CreateString(40),
                    id : 1,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "receive_port",
                    type : factory.GetPrimitiveType<global::System.Int32>(),
                    id : 2,
                    isKey : false,
                    isOptional : false),
            };


            // Final extensibility: the member list is fixed, so changing it changes wire
            // compatibility.
            return tsFactory.CreateTypeWithAccessInfo<TransportMulticastSettings_tUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Final)
                .WithName("DDSMonitoring::TransportMulticastSettings_t")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of ChannelSettings_t, which nests a bounded sequence of
    /// TransportMulticastSettings_t, so each conversion reaches down to those elements' own
    /// unmanaged methods.
    /// </summary>
    public struct ChannelSettings_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<ChannelSettings_t>
    {
        /// <summary>
        /// A generic native sequence whose element conversion is supplied by the type arguments on
        /// each call: the managed TransportMulticastSettings_t and its unmanaged form.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq multicast_settings;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString filter_expression;
        private System.Int32 priority;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // The element type arguments let the sequence release each element through
            // TransportMulticastSettings_tUnmanaged.Destroy as well as its own storage.
            this.multicast_settings.Destroy<global::DDSMonitoring.TransportMulticastSettings_t, TransportMulticastSettings_tUnmanaged>(optionalsOnly);
            this.filter_expression.Destroy();
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            ChannelSettings_t sample,
            global::System.Boolean keysOnly = false)
        {
            // Elements are converted with keysOnly false; sample.multicast_settings receives the
            // converted elements.
            this.multicast_settings.FromNative<global::DDSMonitoring.TransportMulticastSettings_t, TransportMulticastSettings_tUnmanaged>(sample.multicast_settings, false);
            sample.filter_expression = this.filter_expression.FromNative();
            sample.priority = this.priority;
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // The two 4s match the sequence bound of 4u in CreateDynamicType; filter_expression
            // gets the 255-character bound.
            this.multicast_settings.Initialize<global::DDSMonitoring.TransportMulticastSettings_t, TransportMulticastSettings_tUnmanaged>(4, 4, allocateMemory);
            this.filter_expression.Initialize(255, allocateMemory);
            this.priority = 0;
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            ChannelSettings_t sample,
            global::System.Boolean keysOnly = false)
        {
            this.multicast_settings.ToNative<global::DDSMonitoring.TransportMulticastSettings_t, TransportMulticastSettings_tUnmanaged>(sample.multicast_settings, false);
            // Non-optional strings must not be null. The sequence has already been converted when
            // this throws, just as in TransportMulticastSettings_tUnmanaged.ToNative.
            if (sample.filter_expression == null)
            {
                throw new System.ArgumentNullException("filter_expression", "Non-optional string filter_expression cannot be null.");
            }
            this.filter_expression.ToNative(sample.filter_expression, 255);
            this.priority = sample.priority;
        }
    }

    internal class ChannelSettings_tPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<ChannelSettings_t, ChannelSettings_tUnmanaged>
    {
        internal ChannelSettings_tPlugin() : base(name: "global::DDSMonitoring.ChannelSettings_t",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The sequence element type comes from TransportMulticastSettings_tSupport with the
            // same isPublic flag, bounded to 4 elements; ids 0 to 2 follow list order.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "multicast_settings",
                    type: tsFactory.CreateSequenceWithAccessInfo(factory,
                                                             global::DDSMonitoring.TransportMulticastSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                                                             4u),
                    id : 0,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "filter_expression",
                    type: factory.CreateString(255),
                    id : 1,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "priority",
                    type : factory.GetPrimitiveType<global::System.Int32>(),
                    id : 2,
                    isKey : false,
                    isOptional : false),
            };


            // Appendable: new members may only be added after priority.
            return tsFactory.CreateTypeWithAccessInfo<ChannelSettings_tUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DDSMonitoring::ChannelSettings_t")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of MultiChannelQosPolicy: up to 32 ChannelSettings_t elements, each of which
    /// nests up to 4 multicast settings, plus a bounded filter name.
    /// </summary>
    public struct MultiChannelQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<MultiChannelQosPolicy>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq channels;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString filter_name;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // Destroying the channel sequence reaches ChannelSettings_tUnmanaged.Destroy for each
            // element, which in turn releases the nested multicast settings and strings.
            this.channels.Destroy<global::DDSMonitoring.ChannelSettings_t, ChannelSettings_tUnmanaged>(optionalsOnly);
            this.filter_name.Destroy();
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            MultiChannelQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            this.channels.FromNative<global::DDSMonitoring.ChannelSettings_t, ChannelSettings_tUnmanaged>(sample.channels, false);
            sample.filter_name = this.filter_name.FromNative();
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            // 32 and 32 repeat the sequence bound 32u from CreateDynamicType; the filter name is
            // bounded to 255 characters.
            this.channels.Initialize<global::DDSMonitoring.ChannelSettings_t, ChannelSettings_tUnmanaged>(32, 32, allocateMemory);
            this.filter_name.Initialize(255, allocateMemory);
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            MultiChannelQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            this.channels.ToNative<global::DDSMonitoring.ChannelSettings_t, ChannelSettings_tUnmanaged>(sample.channels, false);
            // The channels are converted before this null check, so when it throws, the native
            // channel data is already written.
            if (sample.filter_name == null)
            {
                throw new System.ArgumentNullException("filter_name", "Non-optional string filter_name cannot be null.");
            }
            this.filter_name.ToNative(sample.filter_name, 255);
        }
    }

    internal class MultiChannelQosPolicyPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<MultiChannelQosPolicy, MultiChannelQosPolicyUnmanaged>
    {
        internal MultiChannelQosPolicyPlugin() : base(name: "global::DDSMonitoring.MultiChannelQosPolicy",
                                       isKeyed: false,
                                       type: CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory tsFactory = 
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The element type comes from ChannelSettings_tSupport with the same isPublic flag, so
            // the nested types are built from the same factory choice as this one.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                    name : "channels",
                    type: tsFactory.CreateSequenceWithAccessInfo(factory,
                                                             global::DDSMonitoring.ChannelSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                                                             32u),
                    id : 0,
                    isKey : false,
                    isOptional : false),
                new Renlarex.Types.Dynamic.StructMember(
                    name : "filter_name",
                    type: factory.CreateString(255),
                    id : 1,
                    isKey : false,
                    isOptional : false),
            };


            // Mutable extensibility: members are matched by their ids 0 and 1 rather than by
            // position.
            return tsFactory.CreateTypeWithAccessInfo<MultiChannelQosPolicyUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("DDSMonitoring::MultiChannelQosPolicy")
                .AddMembers(members));
        }
    }
}

namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Describes the DataWriterResourceLimitsInstanceReplacementKind enum to the plugin layer. No
    /// unmanaged struct is needed because the enum value is stored directly in the native fields
    /// that use it.
    /// </summary>
    internal class DataWriterResourceLimitsInstanceReplacementKindPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Like the struct plugins, it builds its type with isPublic false.
        /// </summary>
        public DataWriterResourceLimitsInstanceReplacementKindPlugin() :
            base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Lists six enumerators with explicit values 0 to 5; the names and values must match the
        /// managed enum, because native fields hold the enum value unchanged.
        /// </summary>
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The enum is built and completed by Create here, whereas the struct plugins hand
            // their builder to the type-support factory.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic)
                .BuildEnum()
                .WithName("DDSMonitoring::DataWriterResourceLimitsInstanceReplacementKind")
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("UNREGISTERED_INSTANCE_REPLACEMENT", 0))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("ALIVE_INSTANCE_REPLACEMENT", 1))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("DISPOSED_INSTANCE_REPLACEMENT", 2))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("ALIVE_THEN_DISPOSED_INSTANCE_REPLACEMENT", 3))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("DISPOSED_THEN_ALIVE_INSTANCE_REPLACEMENT", 4))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("ALIVE_OR_DISPOSED_INSTANCE_REPLACEMENT", 5))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .Create();
        }
    }
}


namespace DDSMonitoring.Implementation
{
    using DDSMonitoring;

    /// <summary>
    /// Native form of DataWriterResourceLimitsQosPolicy: mostly Int32 limits copied as they are, an
    /// enum stored unchanged, three byte-encoded flags and one nested AllocationSettings_t.
    /// </summary>
    public struct DataWriterResourceLimitsQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DataWriterResourceLimitsQosPolicy>
    {
        private System.Int32 initial_concurrent_blocking_threads;
        private System.Int32 max_concurrent_blocking_threads;
        private System.Int32 max_remote_reader_filters;
        private System.Int32 initial_batches;
        private System.Int32 max_batches;
        private System.Int32 cookie_max_length;
        /// <summary>
        /// Held as the managed enum type itself, so conversions assign it with no cast or range
        /// check.
        /// </summary>
        private DataWriterResourceLimitsInstanceReplacementKind instance_replacement;
        private System.Byte replace_empty_instances;
        private System.Byte autoregister_instances;
        private System.Int32 initial_virtual_writers;
        private System.Int32 max_virtual_writers;
        private System.Int32 max_remote_readers;
        private System.Int32 max_app_ack_remote_readers;
        private System.Int32 initial_active_topic_queries;
        private System.Int32 max_active_topic_queries;
        private AllocationSettings_tUnmanaged writer_loaned_sample_allocation;
        private System.Byte initialize_writer_loaned_sample;
        /// <summary>
        /// Destroy ONLY memory additionally allocated for this type.
        /// </summary>
        public void Destroy(
            global::System.Boolean optionalsOnly)
        {
            // No member is optional, so the optional-only release does nothing.
            if (optionalsOnly)
            {
                return;
            }

            // writer_loaned_sample_allocation is the only nested struct here, so it is the only
            // member passed to Destroy.
            this.writer_loaned_sample_allocation.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Convert native memory for this type to managed memory (no deep copy).
        /// </summary>
        public void FromNative(
            DataWriterResourceLimitsQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            sample.initial_concurrent_blocking_threads = this.initial_concurrent_blocking_threads;
            sample.max_concurrent_blocking_threads = this.max_concurrent_blocking_threads;
            sample.max_remote_reader_filters = this.max_remote_reader_filters;
            sample.initial_batches = this.initial_batches;
            sample.max_batches = this.max_batches;
            sample.cookie_max_length = this.cookie_max_length;
            // The enum is copied as it is; a native value outside 0 to 5 would reach the managed
            // sample unchecked.
            sample.instance_replacement = this.instance_replacement;
            sample.replace_empty_instances = System.Convert.ToBoolean(this.replace_empty_instances);
            sample.autoregister_instances = System.Convert.ToBoolean(this.autoregister_instances);
            sample.initial_virtual_writers = this.initial_virtual_writers;
            sample.max_virtual_writers = this.max_virtual_writers;
            sample.max_remote_readers = this.max_remote_readers;
            sample.max_app_ack_remote_readers = this.max_app_ack_remote_readers;
            sample.initial_active_topic_queries = this.initial_active_topic_queries;
            sample.max_active_topic_queries = this.max_active_topic_queries;
            this.writer_loaned_sample_allocation.FromNative(sample.writer_loaned_sample_allocation, false);
            sample.initialize_writer_loaned_sample = System.Convert.ToBoolean(this.initialize_writer_loaned_sample);
        }
        /// <summary>
        /// Initialize the struct based on whether memory will be allocated for it or not (recursive for `String and Array)
        /// </summary>
        public void Initialize(
            global::System.Boolean allocatePointers = true,
            global::System.Boolean allocateMemory = true)
        {
            this.initial_concurrent_blocking_threads = 0;
            this.max_concurrent_blocking_threads = 0;
            this.max_remote_reader_filters = 0;
            this.initial_batches = 0;
            this.max_batches = 0;
            this.cookie_max_length = 0;
            // UNREGISTERED_INSTANCE_REPLACEMENT is value 0 in the enum description, so this
            // default matches the zero used for every other field.
            this.instance_replacement = DataWriterResourceLimitsInstanceReplacementKind.UNREGISTERED_INSTANCE_REPLACEMENT;
            this.replace_empty_instances = 0;
            this.autoregister_instances = 0;
            this.initial_virtual_writers = 0;
            this.max_virtual_writers = 0;
            this.max_remote_readers = 0;
            this.max_app_ack_remote_readers = 0;
            this.initial_active_topic_queries = 0;
            this.max_active_topic_queries = 0;
            this.writer_loaned_sample_allocation.Initialize(allocatePointers, allocateMemory);
            this.initialize_writer_loaned_sample = 0;
        }
        /// <summary>
        /// Convert managed memory for this type to native memory (no deep copy). sub-allocate members to buffer when desirable.
        /// </summary>
        public void ToNative(
            DataWriterResourceLimitsQosPolicy sample,
            global::System.Boolean keysOnly = false)
        {
            this.initial_concurrent_blocking_threads = sample.initial_concurrent_blocking_threads;
            this.max_concurrent_blocking_threads = sample.max_concurrent_blocking_threads;
            this.max_remote_reader_filters = sample.max_remote_reader_filters;
            this.initial_batches = sample.initial_batches;
            this.max_batches = sample.max_batches;
            this.cookie_max_length = sample.cookie_max_length;
            // The enum is copied straight into the native field, and the boolean flags below are
            // converted to 1 or 0.
            this.instance_replacement = sample.instance_replacement;
            this.replace_empty_instances = System.Convert.ToByte(sample.replace_empty_instances);
            this.autoregister_instances = System.Convert.ToByte(sample.autoregister_instances);
            this.initial_virtual_writers = sample.initial_virtual_writers;
            this.max_virtual_writers = sample.max_virtual_writers;
            this.max_remote_readers = sample.max_remote_readers;
            this.max_app_ack_remote_readers = sample.max_app_ack_remote_readers;
            this.initial_active_topic_queries = sample.initial_active_topic_queries;
            this.max_active_topic_queries = sample.max_active_topic_queries;
            // The nested allocation settings convert themselves with keysOnly false, since this
            // type has no keys.
            this.writer_loaned_sample_allocation.ToNative(sample.writer_loaned_sample_allocation, false);
            this.initialize_writer_loaned_sample = System.Convert.ToByte(sample.initialize_writer_loaned_sample);
        }
    }
}
