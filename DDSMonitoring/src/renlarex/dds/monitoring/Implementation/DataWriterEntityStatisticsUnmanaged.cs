/*
 * Converts DataWriterEntityStatistics samples between managed and native form and supplies the
 * matching dynamic type. The unmanaged struct has seventeen fields: four BuiltinTopicKey structs,
 * a Duration period, a NativeString topic name bounded at 256, three primitive identifiers, and
 * eight nested status-statistics structs. ToNative and FromNative walk these in one shared order:
 * primitives are copied directly, topic_name goes through NativeString, and the nested members are
 * delegated. A keysOnly call handles only datawriter_key and period. CreateDynamicType lists the
 * same seventeen members with indices 0 to 16, and the plugin registers that type under the
 * managed type's name.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using NativeString = Renlarex.Dds.NativeInterface.TypePlugin.NativeString;
namespace renlarex.dds.monitoring.Implementation
{
/// <summary>
/// LayoutKind.Sequential fixes native memory order to this declaration order. That order has to
/// match member indices 0 to 16 in CreateDynamicType. domain_id is Int32 and host_id and process_id
/// are UInt32, so the native and type-description widths are the same on both sides.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DataWriterEntityStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.DataWriterEntityStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            datawriter_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            period;
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            participant_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            publisher_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            topic_key;
        /*i@member*/   private /*i@not_pointer*/ NativeString
            topic_name;
        /*i@member*/   private System.Int32
            domain_id;
        /*i@member*/   private System.UInt32
            host_id;
        /*i@member*/   private System.UInt32
            process_id;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.LivelinessLostStatusStatisticsUnmanaged
            liveliness_lost_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.OfferedDeadlineMissedStatusStatisticsUnmanaged
            offered_deadline_missed_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.OfferedIncompatibleQosStatusStatisticsUnmanaged
            offered_incompatible_qos_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.PublicationMatchedStatusStatisticsUnmanaged
            publication_matched_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.ReliableWriterCacheChangedStatusStatisticsUnmanaged
            reliable_writer_cache_changed_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.ReliableReaderActivityChangedStatusStatisticsUnmanaged
            reliable_reader_activity_changed_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.DataWriterCacheStatusStatisticsUnmanaged
            datawriter_cache_status;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.DataWriterProtocolStatusStatisticsUnmanaged
            datawriter_protocol_status;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // Passing true returns immediately and releases nothing, because none of these members
            // is handled as optional. Only Destroy(false) reaches the calls below.
            if (optionalsOnly)
            {
                return;
            }
            // Every nested struct and topic_name is torn down in field order. domain_id, host_id
            // and process_id are plain values, so they get no Destroy call.
            datawriter_key.Destroy(optionalsOnly);
            period.Destroy(optionalsOnly);
            participant_key.Destroy(optionalsOnly);
            publisher_key.Destroy(optionalsOnly);
            topic_key.Destroy(optionalsOnly);
            // NativeString.Destroy takes no flag, unlike the nested structs around it.
            topic_name.Destroy();
            liveliness_lost_status.Destroy(optionalsOnly);
            offered_deadline_missed_status.Destroy(optionalsOnly);
            offered_incompatible_qos_status.Destroy(optionalsOnly);
            publication_matched_status.Destroy(optionalsOnly);
            reliable_writer_cache_changed_status.Destroy(optionalsOnly);
            reliable_reader_activity_changed_status.Destroy(optionalsOnly);
            datawriter_cache_status.Destroy(optionalsOnly);
            datawriter_protocol_status.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Copies native fields into sample. Only datawriter_key and period carry the true key
            // flag in the type description, so they are the only ones converted before the
            // keysOnly check, and they pass keysOnly on.
            datawriter_key.FromNative(sample.datawriter_key, keysOnly);
            period.FromNative(sample.period, keysOnly);
            // With keysOnly true, every other member of sample keeps its previous value. That
            // includes participant_key, publisher_key and topic_key, even though they share
            // datawriter_key's struct type.
            if (keysOnly) {
                return;
            }
            // These three BuiltinTopicKey members are plain data in this type, so they receive
            // false and are converted completely.
            participant_key.FromNative(sample.participant_key, /*optional*/false);
            publisher_key.FromNative(sample.publisher_key, /*optional*/false);
            topic_key.FromNative(sample.topic_key, /*optional*/false);
            // The managed string is built from the native buffer and assigned, replacing any
            // earlier sample.topic_name.
            sample.topic_name = topic_name.FromNative();
            // The three primitives are copied by value with no conversion, so their signedness is
            // the same on both sides.
            sample.domain_id = domain_id;
            sample.host_id = host_id;
            sample.process_id = process_id;
            // Each of the eight status-statistics members is handed to its own unmanaged struct
            // with false, so all of its nested content is filled, in field declaration order.
            liveliness_lost_status.FromNative(sample.liveliness_lost_status, /*optional*/false);
            offered_deadline_missed_status.FromNative(sample.offered_deadline_missed_status, /*optional*/false);
            offered_incompatible_qos_status.FromNative(sample.offered_incompatible_qos_status, /*optional*/false);
            publication_matched_status.FromNative(sample.publication_matched_status, /*optional*/false);
            reliable_writer_cache_changed_status.FromNative(sample.reliable_writer_cache_changed_status, /*optional*/false);
            reliable_reader_activity_changed_status.FromNative(sample.reliable_reader_activity_changed_status, /*optional*/false);
            datawriter_cache_status.FromNative(sample.datawriter_cache_status, /*optional*/false);
            datawriter_protocol_status.FromNative(sample.datawriter_protocol_status, /*optional*/false);
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // Prepares each field in declaration order. Nested structs get both caller flags,
            // topic_name gets a fixed capacity, and primitives are zeroed.
            datawriter_key.Initialize(allocatePointers,allocateMemory);
            period.Initialize(allocatePointers,allocateMemory);
            participant_key.Initialize(allocatePointers,allocateMemory);
            publisher_key.Initialize(allocatePointers,allocateMemory);
            topic_key.Initialize(allocatePointers,allocateMemory);
            // topic_name receives capacity 256 instead of allocatePointers. This 256 matches the
            // bound in ToNative and CreateString(256) in the type description, and all three
            // describe one limit, so change them together.
            topic_name.Initialize(256,allocateMemory);
            // Zeroing the primitives means a reused struct does not keep domain_id, host_id or
            // process_id from an earlier sample.
            domain_id = /*i@default*/ 0;
            host_id = /*i@default*/ 0;
            process_id = /*i@default*/ 0;
            // The eight status-statistics structs follow with the same pair of flags as the key
            // structs above.
            liveliness_lost_status.Initialize(allocatePointers,allocateMemory);
            offered_deadline_missed_status.Initialize(allocatePointers,allocateMemory);
            offered_incompatible_qos_status.Initialize(allocatePointers,allocateMemory);
            publication_matched_status.Initialize(allocatePointers,allocateMemory);
            reliable_writer_cache_changed_status.Initialize(allocatePointers,allocateMemory);
            reliable_reader_activity_changed_status.Initialize(allocatePointers,allocateMemory);
            datawriter_cache_status.Initialize(allocatePointers,allocateMemory);
            datawriter_protocol_status.Initialize(allocatePointers,allocateMemory);
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Writes sample into the native fields. It uses the same order and the same keysOnly
            // cut-off after datawriter_key and period that FromNative uses.
            datawriter_key.ToNative(sample.datawriter_key, keysOnly);
            period.ToNative(sample.period, keysOnly);
            // A keysOnly write leaves every later native field, including topic_name and all
            // statistics, as it was.
            if (keysOnly) {
                return;
            }
            // These three keys are non-key data here, so false is passed and each is written in
            // full.
            participant_key.ToNative(sample.participant_key, /*optional*/false);
            publisher_key.ToNative(sample.publisher_key, /*optional*/false);
            topic_key.ToNative(sample.topic_key, /*optional*/false);
            // topic_name is non-optional, so a null value is rejected with an
            // ArgumentNullException naming topic_name. By this point the two key members and the
            // three BuiltinTopicKey fields have already been written, so a throw leaves the native
            // struct partly updated.
            if (sample.topic_name == null) {
                throw new System.ArgumentNullException(
                            "topic_name",
                            "Non-optional string topic_name cannot be null.");
            }
            // The string is written with the same bound of 256 that Initialize and the type
            // description use. How a longer value is treated is left to NativeString.ToNative.
            topic_name.ToNative(sample.topic_name, 256);
            // Primitive members are plain value assignments, with no range check between the
            // managed and native sides.
            domain_id = sample.domain_id;
            host_id = sample.host_id;
            process_id = sample.process_id;
            // The eight statistics members are each written through their own unmanaged struct,
            // with false so nested content is not cut down to keys.
            liveliness_lost_status.ToNative(sample.liveliness_lost_status, /*optional*/false);
            offered_deadline_missed_status.ToNative(sample.offered_deadline_missed_status, /*optional*/false);
            offered_incompatible_qos_status.ToNative(sample.offered_incompatible_qos_status, /*optional*/false);
            publication_matched_status.ToNative(sample.publication_matched_status, /*optional*/false);
            reliable_writer_cache_changed_status.ToNative(sample.reliable_writer_cache_changed_status, /*optional*/false);
            reliable_reader_activity_changed_status.ToNative(sample.reliable_reader_activity_changed_status, /*optional*/false);
            datawriter_cache_status.ToNative(sample.datawriter_cache_status, /*optional*/false);
            datawriter_protocol_status.ToNative(sample.datawriter_protocol_status, /*optional*/false);
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.DataWriterEntityStatistics" />.
/// </summary>
internal class DataWriterEntityStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.DataWriterEntityStatistics,
        global::renlarex.dds.monitoring.Implementation.DataWriterEntityStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a DataWriterEntityStatisticsPlugin.
    /// </summary>
    internal DataWriterEntityStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.DataWriterEntityStatistics",
            true,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type DataWriterEntityStatistics.
    /// </summary>
    /// <param name="isPublic">
    /// A value that indicates whether the returned type is public or not.
    /// </param>
    /// <returns>A <see cref="T:Renlarex.Types.Dynamic.DynamicType" /> instance.</returns>
    public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
    {
        /*i@benign_static_field*/
        global::Renlarex.Types.Dynamic.DynamicTypeFactory __typeFactory =
            global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        /*i@benign_static_field*/
        global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory __typeSupport =
            global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            /*i Member datawriter_key */
            global::Renlarex.Types.Dynamic.StructMember[] __members =
            new global::Renlarex.Types.Dynamic.StructMember[]
                {
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "datawriter_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "period",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "participant_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "publisher_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        3,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "topic_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        4,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "topic_name",
                        __typeFactory /*i@benign_inline_field*/
                            .CreateString(256),
                        5,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "domain_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.Int32>(),
                        6,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "host_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt32>(),
                        7,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "process_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt32>(),
                        8,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "liveliness_lost_status",
                        global::renlarex.dds.monitoring.LivelinessLostStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        9,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "offered_deadline_missed_status",
                        global::renlarex.dds.monitoring.OfferedDeadlineMissedStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        10,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "offered_incompatible_qos_status",
                        global::renlarex.dds.monitoring.OfferedIncompatibleQosStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        11,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "publication_matched_status",
                        global::renlarex.dds.monitoring.PublicationMatchedStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        12,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "reliable_writer_cache_changed_status",
                        global::renlarex.dds.monitoring.ReliableWriterCacheChangedStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        13,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "reliable_reader_activity_changed_status",
                        global::renlarex.dds.monitoring.ReliableReaderActivityChangedStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        14,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "datawriter_cache_status",
                        global::renlarex.dds.monitoring.DataWriterCacheStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        15,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "datawriter_protocol_status",
                        global::renlarex.dds.monitoring.DataWriterProtocolStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        16,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                };
        // In the member list, topic_name is a bounded string from CreateString(256), and the three
        // identifiers use GetPrimitiveType of the same CLR types as the struct fields. The other
        // members take their types from Support singletons with the same isPublic. The second flag
        // is true only for datawriter_key and period, which matches the keysOnly cut-off. The
        // struct is Mutable, so XTypes peers identify members by ID. CreateTypeWithAccessInfo ties
        // the result to DataWriterEntityStatisticsUnmanaged.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.DataWriterEntityStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName(
                        "renlarex::dds::monitoring::DataWriterEntityStatistics")
                    .AddMembers(__members));

        // The plugin constructor requests this with isPublic false, so the registered type comes
        // from the non-public type factory.
        return __dynamicType;
    }
}
}
