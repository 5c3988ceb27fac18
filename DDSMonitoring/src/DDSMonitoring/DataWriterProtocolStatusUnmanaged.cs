/*
 * Mirrors a DataWriterProtocolStatus object as a value struct of 64-bit counters, one int and
 * eight nested members, and describes the same shape as a dynamic type. ToNative copies a
 * DataWriterProtocolStatus into the struct field by field, and FromNative copies the struct back
 * out into an existing object. Initialize zeroes every scalar and forwards its flags to each
 * nested member, and Destroy passes on to the nested members alone. DataWriterProtocolStatusPlugin
 * gives its InterpretedTypePlugin base a name and the description built by CreateDynamicType,
 * whose 45 members follow the struct's 45 fields in order and by name. Adding or moving a field
 * therefore means editing the four conversion methods and the member list together.
 */
using Renlarex.Generic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Features;
using Renlarex.Dds.Sub;
using Renlarex.Dds.Pub;
using Renlarex.Dds.Topic;
using Renlarex.Dds.Access;
using Renlarex.Dds.Cmd;

namespace DDSMonitoring
{
    namespace Implementation
    {
        /// <summary>
        /// Value type holding one status sample in the field order that CreateDynamicType
        /// describes; every field is private, so code outside the struct reaches the data only
        /// through the four INativeTopicType methods below.
        /// </summary>
        public struct DataWriterProtocolStatusUnmanaged : INativeTopicType<DataWriterProtocolStatus>
        {

            /// <summary>
            /// Most counters come in runs of four: a count, its _change companion, a byte total and
            /// its _change companion, all 64-bit longs. None is derived from another here; each is
            /// copied as is by ToNative and FromNative and set to 0 by Initialize.
            /// </summary>
            private long pushed_sample_count;
            private long pushed_sample_count_change;
            private long pushed_sample_bytes;
            private long pushed_sample_bytes_change;
            private long filtered_sample_count;
            private long filtered_sample_count_change;
            private long filtered_sample_bytes;
            private long filtered_sample_bytes_change;
            private long sent_heartbeat_count;
            private long sent_heartbeat_count_change;
            private long sent_heartbeat_bytes;
            private long sent_heartbeat_bytes_change;
            private long pulled_sample_count;
            private long pulled_sample_count_change;
            private long pulled_sample_bytes;
            private long pulled_sample_bytes_change;
            private long received_ack_count;
            private long received_ack_count_change;
            private long received_ack_bytes;
            private long received_ack_bytes_change;
            private long received_nack_count;
            private long received_nack_count_change;
            private long received_nack_bytes;
            private long received_nack_bytes_change;
            private long sent_gap_count;
            private long sent_gap_count_change;
            private long sent_gap_bytes;
            private long sent_gap_bytes_change;
            /// <summary>
            /// The rejected_sample pair closes the long run and, unlike the runs before it, has no
            /// byte fields, so the run holds 30 longs rather than a multiple of four.
            /// </summary>
            private long rejected_sample_count;
            private long rejected_sample_count_change;
            /// <summary>
            /// send_window_size is the only int among the scalar fields; its dynamic-type member at
            /// index 30 uses GetPrimitiveType&lt;int&gt;() to match, while every other scalar
            /// member uses long.
            /// </summary>
            private int send_window_size;
            /// <summary>
            /// The nested members start here: seven sequence-number values and one instance handle,
            /// each a struct with its own Destroy, FromNative, Initialize and ToNative that the
            /// methods below call in this same order.
            /// </summary>
            private SequenceNumber_tUnmanaged first_available_sequence_number;
            private SequenceNumber_tUnmanaged last_available_sequence_number;
            private SequenceNumber_tUnmanaged first_unacknowledged_sample_sequence_number;
            private SequenceNumber_tUnmanaged first_available_sample_virtual_sequence_number;
            private SequenceNumber_tUnmanaged last_available_sample_virtual_sequence_number;
            private SequenceNumber_tUnmanaged first_unacknowledged_sample_virtual_sequence_number;
            /// <summary>
            /// The one nested member of a different type sits among the sequence numbers, at index
            /// 37 of the dynamic type, described through InstanceHandle_tSupport rather than
            /// SequenceNumber_tSupport.
            /// </summary>
            private RENLAREXInstanceHandleUnmanaged first_unacknowledged_sample_subscription_handle;
            private SequenceNumber_tUnmanaged first_unelapsed_keep_duration_sample_sequence_number;
            /// <summary>
            /// The six fragment counters come after the nested members instead of joining the
            /// earlier counter run, and have no _change companions; indices 39 to 44 in
            /// CreateDynamicType keep this same position, so the declaration order is not grouped
            /// by type.
            /// </summary>
            private long pushed_fragment_count;
            private long pushed_fragment_bytes;
            private long pulled_fragment_count;
            private long pulled_fragment_bytes;
            private long received_nack_fragment_count;
            private long received_nack_fragment_bytes;

            /// <summary>
            /// Visits only the eight nested members; the long and int fields are plain values and
            /// are left as they are.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                // With optionalsOnly true the method returns before any nested call, so such a
                // call changes nothing; past this check the flag is false, which is the value each
                // nested Destroy receives.
                if (optionalsOnly)
                { 
                    return;
                }
                first_available_sequence_number.Destroy(optionalsOnly);
                last_available_sequence_number.Destroy(optionalsOnly);
                first_unacknowledged_sample_sequence_number.Destroy(optionalsOnly);
                first_available_sample_virtual_sequence_number.Destroy(optionalsOnly);
                last_available_sample_virtual_sequence_number.Destroy(optionalsOnly);
                first_unacknowledged_sample_virtual_sequence_number.Destroy(optionalsOnly);
                first_unacknowledged_sample_subscription_handle.Destroy(optionalsOnly);
                first_unelapsed_keep_duration_sample_sequence_number.Destroy(optionalsOnly);
            }
            
            /// <summary>
            /// Copies the struct out into the caller's DataWriterProtocolStatus. Scalars are
            /// assigned to sample's fields, while each nested member is handed the matching member
            /// of sample to fill, so no new nested value is assigned to sample.
            /// </summary>
            public void FromNative(DataWriterProtocolStatus sample, bool keysOnly = false)
            {
                // Assignments follow declaration order. Example: right after Initialize, a
                // FromNative call sets all 37 scalar fields of sample to 0.
                sample.pushed_sample_count = pushed_sample_count;
                sample.pushed_sample_count_change = pushed_sample_count_change;
                sample.pushed_sample_bytes = pushed_sample_bytes;
                sample.pushed_sample_bytes_change = pushed_sample_bytes_change;
                sample.filtered_sample_count = filtered_sample_count;
                sample.filtered_sample_count_change = filtered_sample_count_change;
                sample.filtered_sample_bytes = filtered_sample_bytes;
                sample.filtered_sample_bytes_change = filtered_sample_bytes_change;
                sample.sent_heartbeat_count = sent_heartbeat_count;
                sample.sent_heartbeat_count_change = sent_heartbeat_count_change;
                sample.sent_heartbeat_bytes = sent_heartbeat_bytes;
                sample.sent_heartbeat_bytes_change = sent_heartbeat_bytes_change;
                sample.pulled_sample_count = pulled_sample_count;
                sample.pulled_sample_count_change = pulled_sample_count_change;
                sample.pulled_sample_bytes = pulled_sample_bytes;
                sample.pulled_sample_bytes_change = pulled_sample_bytes_change;
                sample.received_ack_count = received_ack_count;
                sample.received_ack_count_change = received_ack_count_change;
                sample.received_ack_bytes = received_ack_bytes;
                sample.received_ack_bytes_change = received_ack_bytes_change;
                sample.received_nack_count = received_nack_count;
                sample.received_nack_count_change = received_nack_count_change;
                sample.received_nack_bytes = received_nack_bytes;
                sample.received_nack_bytes_change = received_nack_bytes_change;
                sample.sent_gap_count = sent_gap_count;
                sample.sent_gap_count_change = sent_gap_count_change;
                sample.sent_gap_bytes = sent_gap_bytes;
                sample.sent_gap_bytes_change = sent_gap_bytes_change;
                sample.rejected_sample_count = rejected_sample_count;
                sample.rejected_sample_count_change = rejected_sample_count_change;
                // send_window_size is copied int to int, as in ToNative, with no conversion on the
                // way.
                sample.send_window_size = send_window_size;
                // The nested conversions sit between send_window_size and the fragment counters,
                // the same position as their fields, so this method mirrors ToNative and
                // Initialize step for step.
                first_available_sequence_number.FromNative(sample.first_available_sequence_number, false);
                last_available_sequence_number.FromNative(sample.last_available_sequence_number, false);
                first_unacknowledged_sample_sequence_number.FromNative(sample.first_unacknowledged_sample_sequence_number, false);
                first_available_sample_virtual_sequence_number.FromNative(sample.first_available_sample_virtual_sequence_number, false);
                last_available_sample_virtual_sequence_number.FromNative(sample.last_available_sample_virtual_sequence_number, false);
                first_unacknowledged_sample_virtual_sequence_number.FromNative(sample.first_unacknowledged_sample_virtual_sequence_number, false);
                // The instance handle is converted in the same way as the sequence numbers,
                // through its own FromNative on sample's matching member.
                first_unacknowledged_sample_subscription_handle.FromNative(sample.first_unacknowledged_sample_subscription_handle, false);
                first_unelapsed_keep_duration_sample_sequence_number.FromNative(sample.first_unelapsed_keep_duration_sample_sequence_number, false);
                // The six fragment counters are copied last, matching their place after the nested
                // members.
                sample.pushed_fragment_count = pushed_fragment_count;
                sample.pushed_fragment_bytes = pushed_fragment_bytes;
                sample.pulled_fragment_count = pulled_fragment_count;
                sample.pulled_fragment_bytes = pulled_fragment_bytes;
                sample.received_nack_fragment_count = received_nack_fragment_count;
                sample.received_nack_fragment_bytes = received_nack_fragment_bytes;
            }

            /// <summary>
            /// Resets the struct: the 37 scalar fields become 0, and each nested member receives
            /// Initialize with both flags as passed, so allocatePointers and allocateMemory have an
            /// effect here only through those nested calls.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                // Example: after this method, pushed_sample_count and every other long or int
                // field read 0 whatever they held before.
                pushed_sample_count = 0;
                pushed_sample_count_change = 0;
                pushed_sample_bytes = 0;
                pushed_sample_bytes_change = 0;
                filtered_sample_count = 0;
                filtered_sample_count_change = 0;
                filtered_sample_bytes = 0;
                filtered_sample_bytes_change = 0;
                sent_heartbeat_count = 0;
                sent_heartbeat_count_change = 0;
                sent_heartbeat_bytes = 0;
                sent_heartbeat_bytes_change = 0;
                pulled_sample_count = 0;
                pulled_sample_count_change = 0;
                pulled_sample_bytes = 0;
                pulled_sample_bytes_change = 0;
                received_ack_count = 0;
                received_ack_count_change = 0;
                received_ack_bytes = 0;
                received_ack_bytes_change = 0;
                received_nack_count = 0;
                received_nack_count_change = 0;
                received_nack_bytes = 0;
                received_nack_bytes_change = 0;
                sent_gap_count = 0;
                sent_gap_count_change = 0;
                sent_gap_bytes = 0;
                sent_gap_bytes_change = 0;
                rejected_sample_count = 0;
                rejected_sample_count_change = 0;
                // The single int field is zeroed in its declared place, between the long run and
                // the nested members.
                send_window_size = 0;
                // Both flags default to true; passing false for either changes only these eight
                // nested calls, never the zeroing around them.
                first_available_sequence_number.Initialize(allocatePointers, allocateMemory);
                last_available_sequence_number.Initialize(allocatePointers, allocateMemory);
                first_unacknowledged_sample_sequence_number.Initialize(allocatePointers, allocateMemory);
                first_available_sample_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
                last_available_sample_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
                first_unacknowledged_sample_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
                first_unacknowledged_sample_subscription_handle.Initialize(allocatePointers, allocateMemory);
                first_unelapsed_keep_duration_sample_sequence_number.Initialize(allocatePointers, allocateMemory);
                // The fragment counters are zeroed after the nested members, again following
                // declaration order.
                pushed_fragment_count = 0;
                pushed_fragment_bytes = 0;
                pulled_fragment_count = 0;
                pulled_fragment_bytes = 0;
                received_nack_fragment_count = 0;
                received_nack_fragment_bytes = 0;
            }

            /// <summary>
            /// Reverse of FromNative: reads every field of sample into the struct, with the scalar
            /// fields overwriting what the struct held and each nested member reading from sample's
            /// member of the same name through its own ToNative.
            /// </summary>
            public void ToNative(DataWriterProtocolStatus sample, bool keysOnly = false)
            {
                // Each scalar assignment here and its counterpart in FromNative compile only if
                // sample's field is exactly long, so the copy keeps the full width. Example:
                // pushed_sample_bytes = 5000000000, too large for an int, survives a ToNative then
                // FromNative round trip unchanged.
                pushed_sample_count = sample.pushed_sample_count;
                pushed_sample_count_change = sample.pushed_sample_count_change;
                pushed_sample_bytes = sample.pushed_sample_bytes;
                pushed_sample_bytes_change = sample.pushed_sample_bytes_change;
                filtered_sample_count = sample.filtered_sample_count;
                filtered_sample_count_change = sample.filtered_sample_count_change;
                filtered_sample_bytes = sample.filtered_sample_bytes;
                filtered_sample_bytes_change = sample.filtered_sample_bytes_change;
                sent_heartbeat_count = sample.sent_heartbeat_count;
                sent_heartbeat_count_change = sample.sent_heartbeat_count_change;
                sent_heartbeat_bytes = sample.sent_heartbeat_bytes;
                sent_heartbeat_bytes_change = sample.sent_heartbeat_bytes_change;
                pulled_sample_count = sample.pulled_sample_count;
                pulled_sample_count_change = sample.pulled_sample_count_change;
                pulled_sample_bytes = sample.pulled_sample_bytes;
                pulled_sample_bytes_change = sample.pulled_sample_bytes_change;
                received_ack_count = sample.received_ack_count;
                received_ack_count_change = sample.received_ack_count_change;
                received_ack_bytes = sample.received_ack_bytes;
                received_ack_bytes_change = sample.received_ack_bytes_change;
                received_nack_count = sample.received_nack_count;
                received_nack_count_change = sample.received_nack_count_change;
                received_nack_bytes = sample.received_nack_bytes;
                received_nack_bytes_change = sample.received_nack_bytes_change;
                sent_gap_count = sample.sent_gap_count;
                sent_gap_count_change = sample.sent_gap_count_change;
                sent_gap_bytes = sample.sent_gap_bytes;
                sent_gap_bytes_change = sample.sent_gap_bytes_change;
                rejected_sample_count = sample.rejected_sample_count;
                rejected_sample_count_change = sample.rejected_sample_count_change;
                // send_window_size is the only int copy; example: a window of 32 set on sample
                // reads back as 32 after FromNative.
                send_window_size = sample.send_window_size;
                // Nested members are converted in the same order as in FromNative and Initialize,
                // each from sample's member of the same name.
                first_available_sequence_number.ToNative(sample.first_available_sequence_number, false);
                last_available_sequence_number.ToNative(sample.last_available_sequence_number, false);
                first_unacknowledged_sample_sequence_number.ToNative(sample.first_unacknowledged_sample_sequence_number, false);
                first_available_sample_virtual_sequence_number.ToNative(sample.first_available_sample_virtual_sequence_number, false);
                last_available_sample_virtual_sequence_number.ToNative(sample.last_available_sample_virtual_sequence_number, false);
                first_unacknowledged_sample_virtual_sequence_number.ToNative(sample.first_unacknowledged_sample_virtual_sequence_number, false);
                first_unacknowledged_sample_subscription_handle.ToNative(sample.first_unacknowledged_sample_subscription_handle, false);
                first_unelapsed_keep_duration_sample_sequence_number.ToNative(sample.first_unelapsed_keep_duration_sample_sequence_number, false);
                // The fragment counters are read last, as in the other three methods.
                pushed_fragment_count = sample.pushed_fragment_count;
                pushed_fragment_bytes = sample.pushed_fragment_bytes;
                pulled_fragment_count = sample.pulled_fragment_count;
                pulled_fragment_bytes = sample.pulled_fragment_bytes;
                received_nack_fragment_count = sample.received_nack_fragment_count;
                received_nack_fragment_bytes = sample.received_nack_fragment_bytes;
            }
        }

        /// <summary>
        /// Links DataWriterProtocolStatus with DataWriterProtocolStatusUnmanaged through the
        /// InterpretedTypePlugin base; this class adds only a constructor and the static
        /// CreateDynamicType.
        /// </summary>
        internal class DataWriterProtocolStatusPlugin : InterpretedTypePlugin<DataWriterProtocolStatus, DataWriterProtocolStatusUnmanaged>
        {
            /// <summary>
            /// The base receives the C#-qualified name of the managed type, false, and a
            /// description built with isPublic false, unlike the default of true that other callers
            /// of CreateDynamicType get; the description itself uses the :: separated name
            /// DDSMonitoring::DataWriterProtocolStatus.
            /// </summary>
            internal DataWriterProtocolStatusPlugin() : base(
                "global::DDSMonitoring.DataWriterProtocolStatus",
                false,
                CreateDynamicType(false))
            {
            }
            
            /// <summary>
            /// Builds the dynamic-type description of the struct: 45 StructMember entries, each
            /// given a name, a member type, an index from 0 to 44 and a trailing false, then
            /// wrapped by BuildStruct into an Extensible struct named
            /// DDSMonitoring::DataWriterProtocolStatus.
            /// </summary>
            public static DynamicType CreateDynamicType(bool isPublic = true)
            {
                // isPublic chooses the type factory, and the same flag goes to every nested
                // GetDynamicTypeInternal call below, so the whole description is built from one
                // choice.
                var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                // The type-support factory does not depend on isPublic and is used only for the
                // final CreateTypeWithAccessInfo call.
                var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // Members are listed in the order and under the names of the struct's fields, and
                // indices count up by one with no gaps. Example: send_window_size is index 30, the
                // first sequence number 31, the instance handle 37, and
                // received_nack_fragment_bytes the last at 44. A field added to the struct needs
                // an entry here with the next index to keep the two aligned.
                var members = new StructMember[] {
                    new StructMember(
                        "pushed_sample_count",
                        typeFactory.GetPrimitiveType<long>(),
                        0,
                        false),
                    new StructMember(
                        "pushed_sample_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        1,
                        false),
                    new StructMember(
                        "pushed_sample_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        2,
                        false),
                    new StructMember(
                        "pushed_sample_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        3,
                        false),
                    new StructMember(
                        "filtered_sample_count",
                        typeFactory.GetPrimitiveType<long>(),
                        4,
                        false),
                    new StructMember(
                        "filtered_sample_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        5,
                        false),
                    new StructMember(
                        "filtered_sample_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        6,
                        false),
                    new StructMember(
                        "filtered_sample_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        7,
                        false),
                    new StructMember(
                        "sent_heartbeat_count",
                        typeFactory.GetPrimitiveType<long>(),
                        8,
                        false),
                    new StructMember(
                        "sent_heartbeat_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        9,
                        false),
                    new StructMember(
                        "sent_heartbeat_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        10,
                        false),
                    new StructMember(
                        "sent_heartbeat_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        11,
                        false),
                    new StructMember(
                        "pulled_sample_count",
                        typeFactory.GetPrimitiveType<long>(),
                        12,
                        false),
                    new StructMember(
                        "pulled_sample_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        13,
                        false),
                    new StructMember(
                        "pulled_sample_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        14,
                        false),
                    new StructMember(
                        "pulled_sample_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        15,
                        false),
                    new StructMember(
                        "received_ack_count",
                        typeFactory.GetPrimitiveType<long>(),
                        16,
                        false),
                    new StructMember(
                        "received_ack_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        17,
                        false),
                    new StructMember(
                        "received_ack_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        18,
                        false),
                    new StructMember(
                        "received_ack_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        19,
                        false),
                    new StructMember(
                        "received_nack_count",
                        typeFactory.GetPrimitiveType<long>(),
                        20,
                        false),
                    new StructMember(
                        "received_nack_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        21,
                        false),
                    new StructMember(
                        "received_nack_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        22,
                        false),
                    new StructMember(
                        "received_nack_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        23,
                        false),
                    new StructMember(
                        "sent_gap_count",
                        typeFactory.GetPrimitiveType<long>(),
                        24,
                        false),
                    new StructMember(
                        "sent_gap_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        25,
                        false),
                    new StructMember(
                        "sent_gap_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        26,
                        false),
                    new StructMember(
                        "sent_gap_bytes_change",
                        typeFactory.GetPrimitiveType<long>(),
                        27,
                        false),
                    new StructMember(
                        "rejected_sample_count",
                        typeFactory.GetPrimitiveType<long>(),
                        28,
                        false),
                    new StructMember(
                        "rejected_sample_count_change",
                        typeFactory.GetPrimitiveType<long>(),
                        29,
                        false),
                    new StructMember(
                        "send_window_size",
                        typeFactory.GetPrimitiveType<int>(),
                        30,
                        false),
                    new StructMember(
                        "first_available_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        31,
                        false),
                    new StructMember(
                        "last_available_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        32,
                        false),
                    new StructMember(
                        "first_unacknowledged_sample_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        33,
                        false),
                    new StructMember(
                        "first_available_sample_virtual_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        34,
                        false),
                    new StructMember(
                        "last_available_sample_virtual_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        35,
                        false),
                    new StructMember(
                        "first_unacknowledged_sample_virtual_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        36,
                        false),
                    new StructMember(
                        "first_unacknowledged_sample_subscription_handle",
                        InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        37,
                        false),
                    new StructMember(
                        "first_unelapsed_keep_duration_sample_sequence_number",
                        SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        38,
                        false),
                    new StructMember(
                        "pushed_fragment_count",
                        typeFactory.GetPrimitiveType<long>(),
                        39,
                        false),
                    new StructMember(
                        "pushed_fragment_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        40,
                        false),
                    new StructMember(
                        "pulled_fragment_count",
                        typeFactory.GetPrimitiveType<long>(),
                        41,
                        false),
                    new StructMember(
                        "pulled_fragment_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        42,
                        false),
                    new StructMember(
                        "received_nack_fragment_count",
                        typeFactory.GetPrimitiveType<long>(),
                        43,
                        false),
                    new StructMember(
                        "received_nack_fragment_bytes",
                        typeFactory.GetPrimitiveType<long>(),
                        44,
                        false),
                };
                
                // CreateTypeWithAccessInfo takes DataWriterProtocolStatusUnmanaged as its type
                // argument, tying the built description to this value struct. Extensible is the
                // XTypes extensibility kind used here and for ReliableWriterCacheChangedStatus,
                // whereas the smaller ReliableWriterCacheEventCount type uses Final.
                return typeSupportFactory.CreateTypeWithAccessInfo<DataWriterProtocolStatusUnmanaged>(
                        typeFactory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                            .WithName("DDSMonitoring::DataWriterProtocolStatus")
                            .AddMembers(members));                    
            }
        }
    }
}
