/*
 * Converts a data-reader protocol status sample between its managed object form and a flat value
 * struct, and builds a dynamic type definition with the same shape. The struct holds 37 scalar
 * counters (36 Int64 and one int) plus three nested sequence-number structs. ToNative copies every
 * managed member into the struct, FromNative copies every one back out, Initialize zeroes the
 * scalars and hands its flags to the nested structs, and Destroy releases only those nested
 * structs. The plugin class builds the type definition in its constructor, listing 40 members with
 * the same names and order as the struct fields, with ids 0 to 39.
 */
using System;
using Renlarex.Dds.Core.Allocation;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.Serialization;
using Native = Renlarex.Dds.NativeInterface;

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// Every field is private, so the struct is read and written only through its four methods. It
    /// is the second type argument of the plugin below and the type passed to
    /// CreateTypeWithAccessInfo, so its field set is what the dynamic type definition describes.
    /// </summary>
    public struct DataReaderProtocolStatusUnmanaged : INativeTopicType<DataReaderProtocolStatus> {

        #region Fields
        #pragma warning disable 649

        /// <summary>
        /// The fields from here to rejected_sample_count_change come in pairs: a running total
        /// followed by its _change companion. Both directions copy them verbatim, and the struct
        /// never computes a change from two totals.
        /// </summary>
        private Int64 received_sample_count;

        private Int64 received_sample_count_change;

        private Int64 received_sample_bytes;

        private Int64 received_sample_bytes_change;

        private Int64 duplicate_sample_count;

        private Int64 duplicate_sample_count_change;

        private Int64 duplicate_sample_bytes;

        private Int64 duplicate_sample_bytes_change;

        private Int64 filtered_sample_count;

        private Int64 filtered_sample_count_change;

        private Int64 filtered_sample_bytes;

        private Int64 filtered_sample_bytes_change;

        private Int64 received_heartbeat_count;

        private Int64 received_heartbeat_count_change;

        private Int64 received_heartbeat_bytes;

        private Int64 received_heartbeat_bytes_change;

        /// <summary>
        /// The ack and nack counters keep the same total/_change and count/bytes pattern as the
        /// received, duplicate and filtered groups above, giving four Int64 fields per group.
        /// </summary>
        private Int64 sent_ack_count;

        private Int64 sent_ack_count_change;

        private Int64 sent_ack_bytes;

        private Int64 sent_ack_bytes_change;

        private Int64 sent_nack_count;

        private Int64 sent_nack_count_change;

        private Int64 sent_nack_bytes;

        private Int64 sent_nack_bytes_change;

        private Int64 received_gap_count;

        private Int64 received_gap_count_change;

        private Int64 received_gap_bytes;

        private Int64 received_gap_bytes_change;

        /// <summary>
        /// rejected_sample_count has a count and a change but no bytes pair, unlike the groups
        /// before it. It closes the paired block at member id 29.
        /// </summary>
        private Int64 rejected_sample_count;

        private Int64 rejected_sample_count_change;

        /// <summary>
        /// The three sequence numbers are nested structs rather than plain values. They are
        /// converted, initialized and destroyed through their own methods, and they are the only
        /// fields Destroy touches.
        /// </summary>
        private SequenceNumber_tUnmanaged first_available_sample_sequence_number;

        private SequenceNumber_tUnmanaged last_available_sample_sequence_number;

        private SequenceNumber_tUnmanaged last_committed_sample_sequence_number;

        /// <summary>
        /// This is the only 32-bit field, and its dynamic member (id 33) is declared with
        /// GetPrimitiveType&lt;int&gt;() to match. Widening it here would also need the member
        /// entry and both copy methods changed.
        /// </summary>
        private int uncommitted_sample_count;

        /// <summary>
        /// From here to the end, the counters have no _change companion. They map to member ids 34
        /// to 39 in CreateDynamicType.
        /// </summary>
        private Int64 out_of_range_rejected_sample_count;

        private Int64 received_fragment_count;

        private Int64 dropped_fragment_count;

        private Int64 reassembled_sample_count;

        private Int64 sent_nack_fragment_count;

        private Int64 sent_nack_fragment_bytes;

        #pragma warning restore 649
        #endregion

        #region Methods

        /// <summary>
        /// Releases whatever the nested sequence-number structs hold. The 37 scalar fields are
        /// plain values with nothing to free, so they are left as they are.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // When only optional members are to be released, nothing is done at all, and the
            // nested structs are not even asked.
            if (optionalsOnly) {
                return;
            }
            // Each nested struct gets the same optionalsOnly value, which is always false at this
            // point because true returned above.
            first_available_sample_sequence_number.Destroy(optionalsOnly);
            last_available_sample_sequence_number.Destroy(optionalsOnly);
            last_committed_sample_sequence_number.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the struct into the caller's managed sample, field by field in declaration order,
        /// and returns nothing. keysOnly is not consulted, so every field is copied whatever the
        /// caller passes.
        /// </summary>
        public void FromNative(DataReaderProtocolStatus sample, bool keysOnly = false) {
            sample.received_sample_count = received_sample_count;
            sample.received_sample_count_change = received_sample_count_change;
            sample.received_sample_bytes = received_sample_bytes;
            sample.received_sample_bytes_change = received_sample_bytes_change;
            sample.duplicate_sample_count = duplicate_sample_count;
            sample.duplicate_sample_count_change = duplicate_sample_count_change;
            sample.duplicate_sample_bytes = duplicate_sample_bytes;
            sample.duplicate_sample_bytes_change = duplicate_sample_bytes_change;
            sample.filtered_sample_count = filtered_sample_count;
            sample.filtered_sample_count_change = filtered_sample_count_change;
            sample.filtered_sample_bytes = filtered_sample_bytes;
            sample.filtered_sample_bytes_change = filtered_sample_bytes_change;
            sample.received_heartbeat_count = received_heartbeat_count;
            sample.received_heartbeat_count_change = received_heartbeat_count_change;
            sample.received_heartbeat_bytes = received_heartbeat_bytes;
            sample.received_heartbeat_bytes_change = received_heartbeat_bytes_change;
            sample.sent_ack_count = sent_ack_count;
            sample.sent_ack_count_change = sent_ack_count_change;
            sample.sent_ack_bytes = sent_ack_bytes;
            sample.sent_ack_bytes_change = sent_ack_bytes_change;
            sample.sent_nack_count = sent_nack_count;
            sample.sent_nack_count_change = sent_nack_count_change;
            sample.sent_nack_bytes = sent_nack_bytes;
            sample.sent_nack_bytes_change = sent_nack_bytes_change;
            sample.received_gap_count = received_gap_count;
            sample.received_gap_count_change = received_gap_count_change;
            sample.received_gap_bytes = received_gap_bytes;
            sample.received_gap_bytes_change = received_gap_bytes_change;
            sample.rejected_sample_count = rejected_sample_count;
            sample.rejected_sample_count_change = rejected_sample_count_change;
            // Sequence numbers are not assigned directly. Each nested struct is given the sample's
            // matching member and fills it through its own FromNative, with keysOnly fixed to
            // false.
            first_available_sample_sequence_number.FromNative(sample.first_available_sample_sequence_number, false);
            last_available_sample_sequence_number.FromNative(sample.last_available_sample_sequence_number, false);
            last_committed_sample_sequence_number.FromNative(sample.last_committed_sample_sequence_number, false);
            // The int field is assigned straight across. The sample's member receives the same
            // 32-bit value, for example 5 stays 5.
            sample.uncommitted_sample_count = uncommitted_sample_count;
            sample.out_of_range_rejected_sample_count = out_of_range_rejected_sample_count;
            sample.received_fragment_count = received_fragment_count;
            sample.dropped_fragment_count = dropped_fragment_count;
            sample.reassembled_sample_count = reassembled_sample_count;
            sample.sent_nack_fragment_count = sent_nack_fragment_count;
            sample.sent_nack_fragment_bytes = sent_nack_fragment_bytes;
        }

        /// <summary>
        /// Resets every scalar field to 0 whatever the flags say. allocatePointers and
        /// allocateMemory only reach the three nested structs, whose Initialize decides what to
        /// allocate.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            received_sample_count = default(Int64);
            received_sample_count_change = default(Int64);
            received_sample_bytes = default(Int64);
            received_sample_bytes_change = default(Int64);
            duplicate_sample_count = default(Int64);
            duplicate_sample_count_change = default(Int64);
            duplicate_sample_bytes = default(Int64);
            duplicate_sample_bytes_change = default(Int64);
            filtered_sample_count = default(Int64);
            filtered_sample_count_change = default(Int64);
            filtered_sample_bytes = default(Int64);
            filtered_sample_bytes_change = default(Int64);
            received_heartbeat_count = default(Int64);
            received_heartbeat_count_change = default(Int64);
            received_heartbeat_bytes = default(Int64);
            received_heartbeat_bytes_change = default(Int64);
            sent_ack_count = default(Int64);
            sent_ack_count_change = default(Int64);
            sent_ack_bytes = default(Int64);
            sent_ack_bytes_change = default(Int64);
            sent_nack_count = default(Int64);
            sent_nack_count_change = default(Int64);
            sent_nack_bytes = default(Int64);
            sent_nack_bytes_change = default(Int64);
            received_gap_count = default(Int64);
            received_gap_count_change = default(Int64);
            received_gap_bytes = default(Int64);
            received_gap_bytes_change = default(Int64);
            rejected_sample_count = default(Int64);
            rejected_sample_count_change = default(Int64);
            // The nested structs are initialized in field order, between the paired counters and
            // uncommitted_sample_count, with the caller's flags passed through unchanged.
            first_available_sample_sequence_number.Initialize(allocatePointers,allocateMemory);
            last_available_sample_sequence_number.Initialize(allocatePointers,allocateMemory);
            last_committed_sample_sequence_number.Initialize(allocatePointers,allocateMemory);
            uncommitted_sample_count = default(int);
            out_of_range_rejected_sample_count = default(Int64);
            received_fragment_count = default(Int64);
            dropped_fragment_count = default(Int64);
            reassembled_sample_count = default(Int64);
            sent_nack_fragment_count = default(Int64);
            sent_nack_fragment_bytes = default(Int64);
        }

        /// <summary>
        /// The mirror of FromNative: it reads every member of the managed sample and overwrites the
        /// matching struct field. keysOnly is again not consulted, so a call with true still copies
        /// all 40 members.
        /// </summary>
        public void ToNative(DataReaderProtocolStatus sample, bool keysOnly = false) {
            received_sample_count = sample.received_sample_count;
            received_sample_count_change = sample.received_sample_count_change;
            received_sample_bytes = sample.received_sample_bytes;
            received_sample_bytes_change = sample.received_sample_bytes_change;
            duplicate_sample_count = sample.duplicate_sample_count;
            duplicate_sample_count_change = sample.duplicate_sample_count_change;
            duplicate_sample_bytes = sample.duplicate_sample_bytes;
            duplicate_sample_bytes_change = sample.duplicate_sample_bytes_change;
            filtered_sample_count = sample.filtered_sample_count;
            filtered_sample_count_change = sample.filtered_sample_count_change;
            filtered_sample_bytes = sample.filtered_sample_bytes;
            filtered_sample_bytes_change = sample.filtered_sample_bytes_change;
            received_heartbeat_count = sample.received_heartbeat_count;
            received_heartbeat_count_change = sample.received_heartbeat_count_change;
            received_heartbeat_bytes = sample.received_heartbeat_bytes;
            received_heartbeat_bytes_change = sample.received_heartbeat_bytes_change;
            sent_ack_count = sample.sent_ack_count;
            sent_ack_count_change = sample.sent_ack_count_change;
            sent_ack_bytes = sample.sent_ack_bytes;
            sent_ack_bytes_change = sample.sent_ack_bytes_change;
            sent_nack_count = sample.sent_nack_count;
            sent_nack_count_change = sample.sent_nack_count_change;
            sent_nack_bytes = sample.sent_nack_bytes;
            sent_nack_bytes_change = sample.sent_nack_bytes_change;
            received_gap_count = sample.received_gap_count;
            received_gap_count_change = sample.received_gap_count_change;
            received_gap_bytes = sample.received_gap_bytes;
            received_gap_bytes_change = sample.received_gap_bytes_change;
            rejected_sample_count = sample.rejected_sample_count;
            rejected_sample_count_change = sample.rejected_sample_count_change;
            // Nested sequence numbers convert themselves from the sample's members with keysOnly
            // false, in the same order FromNative uses.
            first_available_sample_sequence_number.ToNative(sample.first_available_sample_sequence_number, false);
            last_available_sample_sequence_number.ToNative(sample.last_available_sample_sequence_number, false);
            last_committed_sample_sequence_number.ToNative(sample.last_committed_sample_sequence_number, false);
            uncommitted_sample_count = sample.uncommitted_sample_count;
            out_of_range_rejected_sample_count = sample.out_of_range_rejected_sample_count;
            received_fragment_count = sample.received_fragment_count;
            dropped_fragment_count = sample.dropped_fragment_count;
            reassembled_sample_count = sample.reassembled_sample_count;
            sent_nack_fragment_count = sample.sent_nack_fragment_count;
            sent_nack_fragment_bytes = sample.sent_nack_fragment_bytes;
        }

        #endregion
    }

    /// <summary>
    /// Pairs the managed sample type with the unmanaged struct above. Its only work is supplying
    /// the dynamic type definition to the base constructor.
    /// </summary>
    internal class DataReaderProtocolStatusPlugin : InterpretedTypePlugin<DataReaderProtocolStatus, DataReaderProtocolStatusUnmanaged> {

        #region Constructors

        /// <summary>
        /// The base receives the managed type's global:: name, false, and a type built with
        /// isPublic false. That is the internal factory, rather than the public one the default
        /// argument of CreateDynamicType would pick.
        /// </summary>
        internal DataReaderProtocolStatusPlugin() : base(
            "global::DDSMonitoring.DataReaderProtocolStatus", false, CreateDynamicType(false)) {
        }

        #endregion

        /// <summary>
        /// The new modifier hides any inherited CreateDynamicType, so a call through this class
        /// runs this version. isPublic defaults to true for outside callers, while the constructor
        /// passes false.
        /// </summary>
        new public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            // isPublic chooses which type factory builds the struct and its primitive members. The
            // same flag goes to SequenceNumber_tSupport, so nested member types come from the same
            // choice.
            var TypeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var Support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The struct is declared extensible and named with the :: separator. This differs from
            // the dotted global:: name the constructor passes to the base.
            var definition = TypeFactory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                    .WithName("DDSMonitoring::DataReaderProtocolStatus");
            // Each entry gives the name, the member type and an id equal to its position, then
            // three false flags. Names and order match the struct fields one for one, for example
            // id 33 is uncommitted_sample_count with an int type.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[] {
                new Renlarex.Types.Dynamic.StructMember("received_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_sample_count_change", TypeFactory.GetPrimitiveType<Int64>(), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_sample_bytes", TypeFactory.GetPrimitiveType<Int64>(), 2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_sample_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 3, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("duplicate_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 4, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("duplicate_sample_count_change", TypeFactory.GetPrimitiveType<Int64>(), 5, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("duplicate_sample_bytes", TypeFactory.GetPrimitiveType<Int64>(), 6, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("duplicate_sample_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 7, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("filtered_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 8, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("filtered_sample_count_change", TypeFactory.GetPrimitiveType<Int64>(), 9, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("filtered_sample_bytes", TypeFactory.GetPrimitiveType<Int64>(), 10, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("filtered_sample_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 11, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_heartbeat_count", TypeFactory.GetPrimitiveType<Int64>(), 12, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_heartbeat_count_change", TypeFactory.GetPrimitiveType<Int64>(), 13, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_heartbeat_bytes", TypeFactory.GetPrimitiveType<Int64>(), 14, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_heartbeat_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 15, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_ack_count", TypeFactory.GetPrimitiveType<Int64>(), 16, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_ack_count_change", TypeFactory.GetPrimitiveType<Int64>(), 17, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_ack_bytes", TypeFactory.GetPrimitiveType<Int64>(), 18, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_ack_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 19, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_count", TypeFactory.GetPrimitiveType<Int64>(), 20, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_count_change", TypeFactory.GetPrimitiveType<Int64>(), 21, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_bytes", TypeFactory.GetPrimitiveType<Int64>(), 22, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 23, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_gap_count", TypeFactory.GetPrimitiveType<Int64>(), 24, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_gap_count_change", TypeFactory.GetPrimitiveType<Int64>(), 25, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_gap_bytes", TypeFactory.GetPrimitiveType<Int64>(), 26, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_gap_bytes_change", TypeFactory.GetPrimitiveType<Int64>(), 27, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("rejected_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 28, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("rejected_sample_count_change", TypeFactory.GetPrimitiveType<Int64>(), 29, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("first_available_sample_sequence_number", SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 30, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("last_available_sample_sequence_number", SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 31, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("last_committed_sample_sequence_number", SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 32, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("uncommitted_sample_count", TypeFactory.GetPrimitiveType<int>(), 33, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("out_of_range_rejected_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 34, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("received_fragment_count", TypeFactory.GetPrimitiveType<Int64>(), 35, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("dropped_fragment_count", TypeFactory.GetPrimitiveType<Int64>(), 36, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("reassembled_sample_count", TypeFactory.GetPrimitiveType<Int64>(), 37, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_fragment_count", TypeFactory.GetPrimitiveType<Int64>(), 38, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sent_nack_fragment_bytes", TypeFactory.GetPrimitiveType<Int64>(), 39, false, false, false),
            };
            // The members are added as one batch after the name and extensibility are set, and
            // before the definition is turned into a type.
            definition.AddMembers(members);
            // The finished definition is tied to the unmanaged struct's type, and the resulting
            // dynamic type is returned to the caller, which in this class is the constructor.
            return Support.CreateTypeWithAccessInfo<DataReaderProtocolStatusUnmanaged>(definition);
        }
    }

}
