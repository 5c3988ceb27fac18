/*
 * Describes several monitoring QoS types to the DDS runtime and moves their values between managed
 * objects and native memory. Each plugin class builds a DynamicType through the service
 * environment's type factory, either a struct with named, numbered members or an enum. It hands
 * that type to its base plugin, and the plugin constructors request it from the non-public factory
 * by passing false. Each Unmanaged struct mirrors one managed type field by field: ToNative copies
 * a managed sample in, FromNative copies it back out, Initialize resets every field, and Destroy
 * releases nested Duration members. Booleans travel as bytes, and Duration fields delegate to
 * Duration_tUnmanaged, so nested values follow the same four-call pattern.
 */
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Omg.Types;

namespace DDSMonitoring.Implementation {
    /// <summary>
    /// Plugin for DatabaseQosPolicy that pairs the managed class with DatabaseQosPolicyUnmanaged,
    /// so the interpreted base plugin can marshal samples according to the dynamic type built
    /// below.
    /// </summary>
    internal class DatabaseQosPolicyPlugin : InterpretedTypePlugin<global::DDSMonitoring.DatabaseQosPolicy, global::DDSMonitoring.Implementation.DatabaseQosPolicyUnmanaged> {
        /// <summary>
        /// Calls CreateDynamicType with isPublic false, so the type handed to the base comes from
        /// the non-public type factory, and the nested ThreadSettings_t and Duration_t types are
        /// looked up the same way.
        /// </summary>
        internal DatabaseQosPolicyPlugin() : base("global::DDSMonitoring.DatabaseQosPolicy", false, CreateDynamicType(false))
        {

        }

        /// <summary>
        /// Builds the struct description of DatabaseQosPolicy with nine members: one
        /// ThreadSettings_t and three Duration_t members taken from their support singletons,
        /// followed by five 32-bit integers.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic chooses which type factory is used, and the same flag is forwarded to the
            // nested support lookups, so every part of the resulting type comes from the same
            // factory choice.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // This factory is used only in the last step, where it attaches access information
            // tied to the unmanaged struct.
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member ids run from 0 to 8 in the order written here; each nested type is fetched
            // from its support singleton while the array is built, on every call to this method.
            StructMember[] members =  {
              new StructMember("thread", ThreadSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
              new StructMember("shutdown_timeout", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
              new StructMember("cleanup_period", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
              new StructMember("shutdown_cleanup_period", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false),
              new StructMember("initial_records", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 4, false, false, false),
              new StructMember("max_skiplist_level", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 5, false, false, false),
              new StructMember("table_allocation_block_size", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 6, false, false, false),
              new StructMember("max_weak_references", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 7, false, false, false),
              new StructMember("initial_weak_references", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 8, false, false, false),
            };

            // This struct is declared Mutable while the other structs in this file are declared
            // Extensible; CreateTypeWithAccessInfo receives DatabaseQosPolicyUnmanaged as its type
            // argument, which links the built description to that native struct.
            return typeSupportFactory.CreateTypeWithAccessInfo<DatabaseQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Mutable)
                    .WithName("DDSMonitoring::DatabaseQosPolicy")
                    .AddMembers(members)
           );
        }
    }

    /// <summary>
    /// Enum plugin for RemoteParticipantPurgeKind; its behaviour comes from EnumTypePlugin, which
    /// is configured only by the dynamic type passed to the base constructor.
    /// </summary>
    internal class RemoteParticipantPurgeKindPlugin : EnumTypePlugin
    {
        /// <summary>
        /// As with the struct plugins, the base receives the type built from the non-public
        /// factory.
        /// </summary>
        public RemoteParticipantPurgeKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Defines an extensible enum with two members and returns the finished type; the isPublic
        /// default of true applies only to callers that omit the argument.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Each member carries its integer value explicitly,
            // LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE as 0 and NO_REMOTE_PARTICIPANT_PURGE as 1,
            // and Create completes the builder chain.
            return ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic)
                .BuildEnum()
                .WithName("DDSMonitoring::RemoteParticipantPurgeKind")
                .AddMember(new EnumMember("LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE", (Int32) 0))
                .AddMember(new EnumMember("NO_REMOTE_PARTICIPANT_PURGE", (Int32) 1))
                .WithExtensibility(ExtensibilityKind.Extensible)
                .Create();
        }
    }

    /// <summary>
    /// Unmanaged struct that will be marshaled to/from native memory to represent an object of type DDSMonitoring.BuiltinTopicReaderResourceLimits_t 
    /// </summary>
    public struct BuiltinTopicReaderResourceLimits_tUnmanaged : INativeTopicType<BuiltinTopicReaderResourceLimits_t> {

        /// <summary>
        /// Fields are declared in the same order as member ids 0 to 12 in
        /// BuiltinTopicReaderResourceLimits_tPlugin.CreateDynamicType, so this struct and the
        /// dynamic type's member list line up one to one.
        /// </summary>
        private int initial_samples;
        private int max_samples;
        private int initial_infos;
        private int max_infos;
        private int initial_outstanding_reads;
        private int max_outstanding_reads;
        private int max_samples_per_read;
        /// <summary>
        /// The managed sample holds this value as a bool, but here it is a single byte; ToNative
        /// and FromNative convert it in each direction.
        /// </summary>
        private byte disable_fragmentation_support;
        private int max_fragmented_samples;
        private int initial_fragmented_samples;
        private int max_fragmented_samples_per_remote_writer;
        private int max_fragments_per_sample;
        /// <summary>
        /// The second boolean kept as a byte; it corresponds to member id 12, the last member of
        /// the dynamic type.
        /// </summary>
        private byte dynamically_allocate_fragmented_samples;

        /// <summary>
        /// Every field is an int or a byte stored inline, with no nested structs, so neither value
        /// of optionalsOnly has anything to release.
        /// </summary>
        public void Destroy(bool optionalsOnly) {

        }

        /// <summary>
        /// Copies each native field into the managed sample, the reverse of ToNative; a sample
        /// passed through ToNative and then FromNative gets back the same integer values.
        /// </summary>
        public void FromNative(BuiltinTopicReaderResourceLimits_t sample, bool keysOnly = false) {
            sample.initial_samples = this.initial_samples;
            sample.max_samples = this.max_samples;
            sample.initial_infos = this.initial_infos;
            sample.max_infos = this.max_infos;
            sample.initial_outstanding_reads = this.initial_outstanding_reads;
            sample.max_outstanding_reads = this.max_outstanding_reads;
            sample.max_samples_per_read = this.max_samples_per_read;
            // Convert.ToBoolean treats any nonzero byte as true, so a native value of 2 reads as
            // true and would be written back as 1 by ToNative.
            sample.disable_fragmentation_support = Convert.ToBoolean(this.disable_fragmentation_support);
            sample.max_fragmented_samples = this.max_fragmented_samples;
            sample.initial_fragmented_samples = this.initial_fragmented_samples;
            sample.max_fragmented_samples_per_remote_writer = this.max_fragmented_samples_per_remote_writer;
            sample.max_fragments_per_sample = this.max_fragments_per_sample;
            // Same byte-to-bool rule as above: 0 gives false and any other value gives true.
            sample.dynamically_allocate_fragmented_samples = Convert.ToBoolean(this.dynamically_allocate_fragmented_samples);

        }

        /// <summary>
        /// Sets every field to zero; with no nested members here, the allocatePointers and
        /// allocateMemory flags have nothing to act on.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {

            // Each integer limit starts at a literal 0; no defaults are computed.
            initial_samples = 0;

            max_samples = 0;

            initial_infos = 0;

            max_infos = 0;

            initial_outstanding_reads = 0;

            max_outstanding_reads = 0;

            max_samples_per_read = 0;

            // A zero byte reads back as false through FromNative.
            disable_fragmentation_support = 0;

            max_fragmented_samples = 0;

            initial_fragmented_samples = 0;

            max_fragmented_samples_per_remote_writer = 0;

            max_fragments_per_sample = 0;

            // After this last assignment the struct corresponds to a managed sample whose integers
            // are all 0 and whose two booleans are false.
            dynamically_allocate_fragmented_samples = 0;

        }

        /// <summary>
        /// Copies each managed field into this struct. Because the struct is a value type, the call
        /// changes only the instance it is invoked on, so it has to run on the copy that will
        /// actually be marshaled.
        /// </summary>
        public void ToNative(BuiltinTopicReaderResourceLimits_t sample, bool keysOnly = false) {
            this.initial_samples = sample.initial_samples;
            this.max_samples = sample.max_samples;
            this.initial_infos = sample.initial_infos;
            this.max_infos = sample.max_infos;
            this.initial_outstanding_reads = sample.initial_outstanding_reads;
            this.max_outstanding_reads = sample.max_outstanding_reads;
            this.max_samples_per_read = sample.max_samples_per_read;
            // Convert.ToByte maps true to 1 and false to 0, so after ToNative this byte only ever
            // holds 0 or 1.
            this.disable_fragmentation_support = Convert.ToByte(sample.disable_fragmentation_support);
            this.max_fragmented_samples = sample.max_fragmented_samples;
            this.initial_fragmented_samples = sample.initial_fragmented_samples;
            this.max_fragmented_samples_per_remote_writer = sample.max_fragmented_samples_per_remote_writer;
            this.max_fragments_per_sample = sample.max_fragments_per_sample;
            // Same bool-to-byte conversion for the last member, id 12.
            this.dynamically_allocate_fragmented_samples = Convert.ToByte(sample.dynamically_allocate_fragmented_samples);

        }
    }

    /// <summary>
    /// .NET type plugin for type <see cref="DDSMonitoring.BuiltinTopicReaderResourceLimits_t"/>
    /// </summary>
    internal class BuiltinTopicReaderResourceLimits_tPlugin : InterpretedTypePlugin<global::DDSMonitoring.BuiltinTopicReaderResourceLimits_t, global::DDSMonitoring.Implementation.BuiltinTopicReaderResourceLimits_tUnmanaged> {
        /// <summary>
        /// Follows the same pattern as the other struct plugins: the non-public dynamic type goes
        /// to the interpreted base, together with the managed and unmanaged type arguments.
        /// </summary>
        internal BuiltinTopicReaderResourceLimits_tPlugin() : base("global::DDSMonitoring.BuiltinTopicReaderResourceLimits_t", false, CreateDynamicType(false))
        {

        }

        /// <summary>
        /// Factory method for this type
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The flag selects the factory that supplies the Int32 and Boolean primitive types for
            // the members below.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // This factory is used only at the end, to bind the built struct to its unmanaged
            // counterpart.
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Thirteen members numbered 0 to 12; the Boolean members at ids 7 and 12 correspond to
            // the two byte fields of the unmanaged struct.
            StructMember[] members =  {
              new StructMember("initial_samples", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 0, false, false, false),
              new StructMember("max_samples", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 1, false, false, false),
              new StructMember("initial_infos", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 2, false, false, false),
              new StructMember("max_infos", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 3, false, false, false),
              new StructMember("initial_outstanding_reads", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 4, false, false, false),
              new StructMember("max_outstanding_reads", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 5, false, false, false),
              new StructMember("max_samples_per_read", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 6, false, false, false),
              new StructMember("disable_fragmentation_support", (DynamicType)typeFactory.GetPrimitiveType<Boolean>(), 7, false, false, false),
              new StructMember("max_fragmented_samples", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 8, false, false, false),
              new StructMember("initial_fragmented_samples", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 9, false, false, false),
              new StructMember("max_fragmented_samples_per_remote_writer", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 10, false, false, false),
              new StructMember("max_fragments_per_sample", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 11, false, false, false),
              new StructMember("dynamically_allocate_fragmented_samples", (DynamicType)typeFactory.GetPrimitiveType<Boolean>(), 12, false, false, false),
            };

            // Builds an extensible struct under the double-colon qualified name; the unmanaged
            // type argument ties its access information to
            // BuiltinTopicReaderResourceLimits_tUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo<BuiltinTopicReaderResourceLimits_tUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Extensible)
                    .WithName("DDSMonitoring::BuiltinTopicReaderResourceLimits_t")
                    .AddMembers(members)
           );
        }
    }

    /// <summary>
    /// Unmanaged struct that will be marshaled to/from native memory to represent an object of type DDSMonitoring.RtpsReliableReaderProtocol_t 
    /// </summary>
    public struct RtpsReliableReaderProtocol_tUnmanaged : INativeTopicType<RtpsReliableReaderProtocol_t> {
        /// <summary>
        /// The Duration members are nested unmanaged structs held inline, and this struct delegates
        /// their initialization, conversion and release to Duration_tUnmanaged.
        /// </summary>
        private Duration_tUnmanaged min_heartbeat_response_delay;
        private Duration_tUnmanaged max_heartbeat_response_delay;
        private Duration_tUnmanaged heartbeat_suppression_duration;
        private Duration_tUnmanaged nack_period;
        /// <summary>
        /// One of only two plain integers in this struct; samples_per_app_ack is the other, and
        /// neither needs any nested handling.
        /// </summary>
        private int receive_window_size;
        private Duration_tUnmanaged round_trip_time;
        private Duration_tUnmanaged app_ack_period;
        private Duration_tUnmanaged min_app_ack_response_keep_duration;
        private int samples_per_app_ack;
        /// <summary>
        /// Returns at once when optionalsOnly is true, since none of the members here is optional.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            if (optionalsOnly) {
                return;
            }

            // optionalsOnly is always false by this point, so each nested Duration receives the
            // same full destroy request; the two integers are skipped because they hold nothing to
            // release.
            this.min_heartbeat_response_delay.Destroy(optionalsOnly);

            this.max_heartbeat_response_delay.Destroy(optionalsOnly);

            this.heartbeat_suppression_duration.Destroy(optionalsOnly);

            this.nack_period.Destroy(optionalsOnly);

            this.round_trip_time.Destroy(optionalsOnly);

            this.app_ack_period.Destroy(optionalsOnly);

            this.min_app_ack_response_keep_duration.Destroy(optionalsOnly);

        }

        /// <summary>
        /// Integers are assigned straight into the sample. The sample's Duration fields are not
        /// reassigned here; instead, each one is passed to the matching nested FromNative, which
        /// writes into it.
        /// </summary>
        public void FromNative(RtpsReliableReaderProtocol_t sample, bool keysOnly = false) {
            // Nested calls pass false for keysOnly, so a Duration is always converted in full,
            // whatever this method was called with.
            this.min_heartbeat_response_delay.FromNative(sample.min_heartbeat_response_delay, false);
            this.max_heartbeat_response_delay.FromNative(sample.max_heartbeat_response_delay, false);
            this.heartbeat_suppression_duration.FromNative(sample.heartbeat_suppression_duration, false);
            this.nack_period.FromNative(sample.nack_period, false);
            // The plain integer is copied directly, between the nested calls, so the statements
            // keep the member order of the dynamic type.
            sample.receive_window_size = this.receive_window_size;
            this.round_trip_time.FromNative(sample.round_trip_time, false);
            this.app_ack_period.FromNative(sample.app_ack_period, false);
            this.min_app_ack_response_keep_duration.FromNative(sample.min_app_ack_response_keep_duration, false);
            // The last member, id 8, is also a direct integer copy.
            sample.samples_per_app_ack = this.samples_per_app_ack;

        }

        /// <summary>
        /// Primitive fields are set to zero, and each Duration runs its own Initialize with the
        /// caller's allocatePointers and allocateMemory flags passed through unchanged.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {


            // Calling Initialize on the field itself, not on a local copy, makes the struct field
            // hold the initialized value.
            min_heartbeat_response_delay.Initialize(allocatePointers, allocateMemory);


            max_heartbeat_response_delay.Initialize(allocatePointers, allocateMemory);


            heartbeat_suppression_duration.Initialize(allocatePointers, allocateMemory);


            nack_period.Initialize(allocatePointers, allocateMemory);

            // The receive window starts at 0 like every other integer in these structs.
            receive_window_size = 0;


            round_trip_time.Initialize(allocatePointers, allocateMemory);


            app_ack_period.Initialize(allocatePointers, allocateMemory);


            min_app_ack_response_keep_duration.Initialize(allocatePointers, allocateMemory);

            // Last field reset; the struct is now ready for ToNative or FromNative.
            samples_per_app_ack = 0;

        }

        /// <summary>
        /// Mirror of FromNative: each Duration is filled by the nested ToNative from the sample's
        /// matching sub-object, and the integers are copied into this struct.
        /// </summary>
        public void ToNative(RtpsReliableReaderProtocol_t sample, bool keysOnly = false) {
            // Because the field is a mutable struct field, calling ToNative on it updates the
            // stored value in place rather than a temporary copy.
            this.min_heartbeat_response_delay.ToNative(sample.min_heartbeat_response_delay, false);
            this.max_heartbeat_response_delay.ToNative(sample.max_heartbeat_response_delay, false);
            this.heartbeat_suppression_duration.ToNative(sample.heartbeat_suppression_duration, false);
            this.nack_period.ToNative(sample.nack_period, false);
            // Direct integer copy, in the same position as in FromNative, so both directions
            // follow one member order.
            this.receive_window_size = sample.receive_window_size;
            this.round_trip_time.ToNative(sample.round_trip_time, false);
            this.app_ack_period.ToNative(sample.app_ack_period, false);
            this.min_app_ack_response_keep_duration.ToNative(sample.min_app_ack_response_keep_duration, false);
            // Final member copied; no conversion is needed for int fields.
            this.samples_per_app_ack = sample.samples_per_app_ack;

        }
    }

    /// <summary>
    /// .NET type plugin for type <see cref="DDSMonitoring.RtpsReliableReaderProtocol_t"/>
    /// </summary>
    internal class RtpsReliableReaderProtocol_tPlugin : InterpretedTypePlugin<global::DDSMonitoring.RtpsReliableReaderProtocol_t, global::DDSMonitoring.Implementation.RtpsReliableReaderProtocol_tUnmanaged> {
        /// <summary>
        /// Passes the non-public dynamic type to the base, matching the other struct plugins in
        /// this file.
        /// </summary>
        internal RtpsReliableReaderProtocol_tPlugin() : base("global::DDSMonitoring.RtpsReliableReaderProtocol_t", false, CreateDynamicType(false))
        {

        }

        /// <summary>
        /// Factory method for this type
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The flag chooses the factory and is also forwarded to Duration_tSupport, so the
            // nested Duration type comes from the same side.
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // This factory is used only in the final step, to bind the built struct to
            // RtpsReliableReaderProtocol_tUnmanaged.
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Seven Duration members and two Int32 members, with ids 0 to 8 in the same order as
            // the unmanaged struct's fields.
            StructMember[] members =  {
              new StructMember("min_heartbeat_response_delay", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
              new StructMember("max_heartbeat_response_delay", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
              new StructMember("heartbeat_suppression_duration", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
              new StructMember("nack_period", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false),
              new StructMember("receive_window_size", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 4, false, false, false),
              new StructMember("round_trip_time", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
              new StructMember("app_ack_period", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false),
              new StructMember("min_app_ack_response_keep_duration", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 7, false, false, false),
              new StructMember("samples_per_app_ack", (DynamicType)typeFactory.GetPrimitiveType<Int32>(), 8, false, false, false),
            };

            // Extensible struct bound to RtpsReliableReaderProtocol_tUnmanaged through the type
            // argument of CreateTypeWithAccessInfo.
            return typeSupportFactory.CreateTypeWithAccessInfo<RtpsReliableReaderProtocol_tUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Extensible)
                    .WithName("DDSMonitoring::RtpsReliableReaderProtocol_t")
                    .AddMembers(members)
           );
        }
    }

    /// <summary>
    /// Unmanaged struct that will be marshaled to/from native memory to represent an object of type DDSMonitoring.RtpsReliableWriterProtocol_t 
    /// </summary>
    public struct RtpsReliableWriterProtocol_tUnmanaged : INativeTopicType<RtpsReliableWriterProtocol_t> {

        /// <summary>
        /// Twenty-nine fields: thirteen ints, five bytes standing for booleans, and eleven nested
        /// Duration structs, interleaved in the order that ToNative and FromNative also follow.
        /// </summary>
        private int low_watermark;
        private int high_watermark;
        private Duration_tUnmanaged heartbeat_period;
        private Duration_tUnmanaged fast_heartbeat_period;
        private Duration_tUnmanaged late_joiner_heartbeat_period;
        private Duration_tUnmanaged virtual_heartbeat_period;
        private int samples_per_virtual_heartbeat;
        private int max_heartbeat_retries;
        /// <summary>
        /// Boolean carried as a byte, converted with Convert.ToByte and Convert.ToBoolean.
        /// </summary>
        private byte inactivate_nonprogressing_readers;
        private int heartbeats_per_max_samples;
        private Duration_tUnmanaged min_nack_response_delay;
        private Duration_tUnmanaged max_nack_response_delay;
        private Duration_tUnmanaged nack_suppression_duration;
        private int max_bytes_per_nack_response;
        private Duration_tUnmanaged disable_positive_acks_min_sample_keep_duration;
        private Duration_tUnmanaged disable_positive_acks_max_sample_keep_duration;
        private Duration_tUnmanaged disable_positive_acks_sample_min_separation;
        /// <summary>
        /// Two adjacent booleans, each stored as one byte.
        /// </summary>
        private byte disable_positive_acks_enable_adaptive_sample_keep_duration;
        private byte disable_positive_acks_enable_spin_wait;
        private int disable_positive_acks_decrease_sample_keep_duration_factor;
        private int disable_positive_acks_increase_sample_keep_duration_factor;
        private int min_send_window_size;
        /// <summary>
        /// The capital S in this name also appears in the managed sample's field, so renaming it
        /// means changing both sides together.
        /// </summary>
        private int max_send_window_Size;
        private Duration_tUnmanaged send_window_update_period;
        private int send_window_increase_factor;
        private int send_window_decrease_factor;
        /// <summary>
        /// Boolean stored as a byte.
        /// </summary>
        private byte enable_multicast_periodic_heartbeat;
        private int multicast_resend_threshold;
        /// <summary>
        /// The last field and the fifth byte-backed boolean.
        /// </summary>
        private byte disable_repair_piggyback_heartbeat;
        /// <summary>
        /// Same shape as the reader struct's Destroy, applied to a larger set of members.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // No member is optional, so a request limited to optionals has nothing to do and
            // returns before any nested call.
            if (optionalsOnly) {
                return;
            }

            // Destroys the eleven Duration members in declaration order; ints and bytes are
            // skipped because they own nothing.
            this.heartbeat_period.Destroy(optionalsOnly);

            this.fast_heartbeat_period.Destroy(optionalsOnly);

            this.late_joiner_heartbeat_period.Destroy(optionalsOnly);

            this.virtual_heartbeat_period.Destroy(optionalsOnly);

            this.min_nack_response_delay.Destroy(optionalsOnly);

            this.max_nack_response_delay.Destroy(optionalsOnly);

            this.nack_suppression_duration.Destroy(optionalsOnly);

            this.disable_positive_acks_min_sample_keep_duration.Destroy(optionalsOnly);

            this.disable_positive_acks_max_sample_keep_duration.Destroy(optionalsOnly);

            this.disable_positive_acks_sample_min_separation.Destroy(optionalsOnly);

            // send_window_update_period is the last Duration to be destroyed.
            this.send_window_update_period.Destroy(optionalsOnly);

        }

        /// <summary>
        /// Native-to-managed copy of all twenty-nine fields. Integers are assigned directly, bytes
        /// become booleans, and each Duration sub-object of the sample is written by the nested
        /// FromNative without being reassigned.
        /// </summary>
        public void FromNative(RtpsReliableWriterProtocol_t sample, bool keysOnly = false) {
            sample.low_watermark = this.low_watermark;
            sample.high_watermark = this.high_watermark;
            this.heartbeat_period.FromNative(sample.heartbeat_period, false);
            this.fast_heartbeat_period.FromNative(sample.fast_heartbeat_period, false);
            this.late_joiner_heartbeat_period.FromNative(sample.late_joiner_heartbeat_period, false);
            this.virtual_heartbeat_period.FromNative(sample.virtual_heartbeat_period, false);
            sample.samples_per_virtual_heartbeat = this.samples_per_virtual_heartbeat;
            sample.max_heartbeat_retries = this.max_heartbeat_retries;
            // Any nonzero byte becomes true; for example, 1 and 255 both read as true.
            sample.inactivate_nonprogressing_readers = Convert.ToBoolean(this.inactivate_nonprogressing_readers);
            sample.heartbeats_per_max_samples = this.heartbeats_per_max_samples;
            this.min_nack_response_delay.FromNative(sample.min_nack_response_delay, false);
            this.max_nack_response_delay.FromNative(sample.max_nack_response_delay, false);
            this.nack_suppression_duration.FromNative(sample.nack_suppression_duration, false);
            sample.max_bytes_per_nack_response = this.max_bytes_per_nack_response;
            this.disable_positive_acks_min_sample_keep_duration.FromNative(sample.disable_positive_acks_min_sample_keep_duration, false);
            this.disable_positive_acks_max_sample_keep_duration.FromNative(sample.disable_positive_acks_max_sample_keep_duration, false);
            this.disable_positive_acks_sample_min_separation.FromNative(sample.disable_positive_acks_sample_min_separation, false);
            // Two consecutive byte-to-bool conversions for the positive-ack flags.
            sample.disable_positive_acks_enable_adaptive_sample_keep_duration = Convert.ToBoolean(this.disable_positive_acks_enable_adaptive_sample_keep_duration);
            sample.disable_positive_acks_enable_spin_wait = Convert.ToBoolean(this.disable_positive_acks_enable_spin_wait);
            sample.disable_positive_acks_decrease_sample_keep_duration_factor = this.disable_positive_acks_decrease_sample_keep_duration_factor;
            sample.disable_positive_acks_increase_sample_keep_duration_factor = this.disable_positive_acks_increase_sample_keep_duration_factor;
            sample.min_send_window_size = this.min_send_window_size;
            sample.max_send_window_Size = this.max_send_window_Size;
            // The nested Duration is written between plain integer copies, following the field
            // order.
            this.send_window_update_period.FromNative(sample.send_window_update_period, false);
            sample.send_window_increase_factor = this.send_window_increase_factor;
            sample.send_window_decrease_factor = this.send_window_decrease_factor;
            sample.enable_multicast_periodic_heartbeat = Convert.ToBoolean(this.enable_multicast_periodic_heartbeat);
            sample.multicast_resend_threshold = this.multicast_resend_threshold;
            // Last member converted with the same nonzero-is-true rule.
            sample.disable_repair_piggyback_heartbeat = Convert.ToBoolean(this.disable_repair_piggyback_heartbeat);

        }

        /// <summary>
        /// Zeroes the thirteen ints and five bytes and initializes the eleven Duration members with
        /// the caller's flags, in declaration order.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {

            low_watermark = 0;

            high_watermark = 0;


            // Each Duration is initialized through its own field, so the result stays in this
            // struct.
            heartbeat_period.Initialize(allocatePointers, allocateMemory);


            fast_heartbeat_period.Initialize(allocatePointers, allocateMemory);


            late_joiner_heartbeat_period.Initialize(allocatePointers, allocateMemory);


            virtual_heartbeat_period.Initialize(allocatePointers, allocateMemory);

            samples_per_virtual_heartbeat = 0;

            max_heartbeat_retries = 0;

            // A zero byte corresponds to a false boolean on the managed side.
            inactivate_nonprogressing_readers = 0;

            heartbeats_per_max_samples = 0;


            min_nack_response_delay.Initialize(allocatePointers, allocateMemory);


            max_nack_response_delay.Initialize(allocatePointers, allocateMemory);


            nack_suppression_duration.Initialize(allocatePointers, allocateMemory);

            max_bytes_per_nack_response = 0;


            disable_positive_acks_min_sample_keep_duration.Initialize(allocatePointers, allocateMemory);


            disable_positive_acks_max_sample_keep_duration.Initialize(allocatePointers, allocateMemory);


            disable_positive_acks_sample_min_separation.Initialize(allocatePointers, allocateMemory);

            disable_positive_acks_enable_adaptive_sample_keep_duration = 0;

            disable_positive_acks_enable_spin_wait = 0;

            disable_positive_acks_decrease_sample_keep_duration_factor = 0;

            disable_positive_acks_increase_sample_keep_duration_factor = 0;

            min_send_window_size = 0;

            max_send_window_Size = 0;


            // The last nested Duration to be initialized.
            send_window_update_period.Initialize(allocatePointers, allocateMemory);

            send_window_increase_factor = 0;

            send_window_decrease_factor = 0;

            enable_multicast_periodic_heartbeat = 0;

            multicast_resend_threshold = 0;

            // After this the struct corresponds to a sample with all integers 0, all booleans
            // false and freshly initialized Durations.
            disable_repair_piggyback_heartbeat = 0;

        }

        /// <summary>
        /// Managed-to-native copy in the same field order as FromNative; booleans are narrowed to
        /// bytes and Durations are filled by nested ToNative calls.
        /// </summary>
        public void ToNative(RtpsReliableWriterProtocol_t sample, bool keysOnly = false) {
            this.low_watermark = sample.low_watermark;
            this.high_watermark = sample.high_watermark;
            this.heartbeat_period.ToNative(sample.heartbeat_period, false);
            this.fast_heartbeat_period.ToNative(sample.fast_heartbeat_period, false);
            this.late_joiner_heartbeat_period.ToNative(sample.late_joiner_heartbeat_period, false);
            this.virtual_heartbeat_period.ToNative(sample.virtual_heartbeat_period, false);
            this.samples_per_virtual_heartbeat = sample.samples_per_virtual_heartbeat;
            this.max_heartbeat_retries = sample.max_heartbeat_retries;
            // true becomes 1 and false becomes 0.
            this.inactivate_nonprogressing_readers = Convert.ToByte(sample.inactivate_nonprogressing_readers);
            this.heartbeats_per_max_samples = sample.heartbeats_per_max_samples;
            this.min_nack_response_delay.ToNative(sample.min_nack_response_delay, false);
            this.max_nack_response_delay.ToNative(sample.max_nack_response_delay, false);
            this.nack_suppression_duration.ToNative(sample.nack_suppression_duration, false);
            this.max_bytes_per_nack_response = sample.max_bytes_per_nack_response;
            this.disable_positive_acks_min_sample_keep_duration.ToNative(sample.disable_positive_acks_min_sample_keep_duration, false);
            this.disable_positive_acks_max_sample_keep_duration.ToNative(sample.disable_positive_acks_max_sample_keep_duration, false);
            this.disable_positive_acks_sample_min_separation.ToNative(sample.disable_positive_acks_sample_min_separation, false);
            this.disable_positive_acks_enable_adaptive_sample_keep_duration = Convert.ToByte(sample.disable_positive_acks_enable_adaptive_sample_keep_duration);
            this.disable_positive_acks_enable_spin_wait = Convert.ToByte(sample.disable_positive_acks_enable_spin_wait);
            this.disable_positive_acks_decrease_sample_keep_duration_factor = sample.disable_positive_acks_decrease_sample_keep_duration_factor;
            this.disable_positive_acks_increase_sample_keep_duration_factor = sample.disable_positive_acks_increase_sample_keep_duration_factor;
            this.min_send_window_size = sample.min_send_window_size;
            this.max_send_window_Size = sample.max_send_window_Size;
            // The nested ToNative writes into the field in place because it is called on the
            // field, not on a copy.
            this.send_window_update_period.ToNative(sample.send_window_update_period, false);
            this.send_window_increase_factor = sample.send_window_increase_factor;
            this.send_window_decrease_factor = sample.send_window_decrease_factor;
            this.enable_multicast_periodic_heartbeat = Convert.ToByte(sample.enable_multicast_periodic_heartbeat);
            this.multicast_resend_threshold = sample.multicast_resend_threshold;
            // Final bool-to-byte conversion; every byte field now holds 0 or 1.
            this.disable_repair_piggyback_heartbeat = Convert.ToByte(sample.disable_repair_piggyback_heartbeat);
        }
    }
}
