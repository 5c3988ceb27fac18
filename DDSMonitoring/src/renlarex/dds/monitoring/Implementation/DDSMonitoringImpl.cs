/*
 * Converts monitoring description and status-statistics samples between their managed form and an
 * unmanaged native layout, and builds a dynamic type description for each. Every *Unmanaged struct
 * here implements INativeTopicType: Initialize prepares its storage, ToNative copies a managed
 * sample in, FromNative copies its contents back into a managed sample, and Destroy releases
 * nested storage. Every plugin class hands its base a global:: type name, a blittability flag and
 * the type from its own static CreateDynamicType. CreateDynamicType picks a type factory by
 * visibility and builds a mutable struct whose member ids count up from zero in declaration order.
 * The statistics types wrap one status member and always convert it in full.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace renlarex.dds.monitoring.Implementation
{
    /// <summary>
    /// Binds the managed DataReaderDescription to DataReaderDescriptionUnmanaged through the
    /// interpreted plugin base, using the struct type built by CreateDynamicType below.
    /// </summary>
    internal class DataReaderDescriptionPlugin :
        InterpretedTypePlugin<DataReaderDescription, DataReaderDescriptionUnmanaged>
    {
        /// <summary>
        /// Calls CreateDynamicType with false, so the plugin's type and all nested types come from
        /// the non-public side; a direct call to CreateDynamicType with no argument takes the
        /// public side instead.
        /// </summary>
        internal DataReaderDescriptionPlugin()
            : base(
                "global::renlarex.dds.monitoring.DataReaderDescription",
                true, // DataReaderDescriptionUnmanaged is not blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Describes thirteen members with ids 0 to 12. The same isPublic value goes to the type
        /// factory and to every nested support singleton, so one call yields a type graph drawn
        /// wholly from one side.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Primitive member types and the 256-bounded strings come from this factory, which
            // depends on isPublic.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Used only at the end, to pair the finished struct type with the layout of
            // DataReaderDescriptionUnmanaged.
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids follow array order, so adding a member in the middle renumbers everything after
            // it. entity_key is the only member whose fifth argument is true. Because
            // is_content_filtered takes id 3 here, domain_id gets id 4, while the writer
            // description below gives domain_id id 3.
            var members = new StructMember[] {
                new StructMember(
                    "entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    true,
                    false),
                new StructMember(
                    "subscriber_entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1,
                    false,
                    false,
                    false),
                new StructMember(
                    "topic_entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2,
                    false,
                    false,
                    false),
                new StructMember(
                    "is_content_filtered",
                    typeFactory.GetPrimitiveType<bool>(),
                    3,
                    false,
                    false,
                    false),
                new StructMember(
                    "domain_id",
                    typeFactory.GetPrimitiveType<int>(),
                    4,
                    false,
                    false,
                    false),
                new StructMember(
                    "host_id",
                    typeFactory.GetPrimitiveType<uint>(),
                    5,
                    false,
                    false,
                    false),
                new StructMember(
                    "process_id",
                    typeFactory.GetPrimitiveType<uint>(),
                    6,
                    false,
                    false,
                    false),
                new StructMember(
                    "type_name",
                    typeFactory.CreateString(256),
                    7,
                    false,
                    false,
                    false),
                new StructMember(
                    "topic_name",
                    typeFactory.CreateString(256),
                    8,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_sample_max_size",
                    typeFactory.GetPrimitiveType<int>(),
                    9,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_sample_min_size",
                    typeFactory.GetPrimitiveType<int>(),
                    10,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_key_max_size",
                    typeFactory.GetPrimitiveType<int>(),
                    11,
                    false,
                    false,
                    false),
                new StructMember(
                    "qos",
                    DDSMonitoring.DataReaderQosSupport.Instance.GetDynamicTypeInternal(isPublic),
                    12,
                    false,
                    false,
                    false),
            };

            // The builder chain sets mutable extensibility, gives the struct a name scoped with
            // "::" separators, and adds the members in array order. CreateTypeWithAccessInfo then
            // attaches how each member is reached in the unmanaged struct.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderDescriptionUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::DataReaderDescription")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Native layout of a writer description. Its two NativeString fields hold separately owned
    /// storage, which is why its plugin passes true for the blittability flag and why Destroy must
    /// run before the struct is discarded.
    /// </summary>
    public struct DataWriterDescriptionUnmanaged :
        INativeTopicType<DataWriterDescription>
    {
        /// <summary>
        /// The only field converted when keysOnly is true, in both ToNative and FromNative.
        /// </summary>
        private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged entity_key;
        private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged publisher_entity_key;
        private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged topic_entity_key;
        /// <summary>
        /// Plain value fields like this one own no storage; Initialize sets them to zero and
        /// Destroy skips them.
        /// </summary>
        private int domain_id;
        private uint host_id;
        private uint process_id;
        /// <summary>
        /// Bounded to 256 by both Initialize and ToNative, which matches CreateString(256) in the
        /// plugin's type.
        /// </summary>
        private NativeString type_name;
        private NativeString topic_name;
        private int serialized_sample_max_size;
        private int serialized_sample_min_size;
        private int serialized_key_max_size;
        /// <summary>
        /// Nested QoS layout with its own Initialize, Destroy and conversions; this struct forwards
        /// the same flags to it.
        /// </summary>
        private DDSMonitoring.Implementation.DataWriterQosUnmanaged qos;

        /// <summary>
        /// Releases the members that own storage: the three keys, both strings and qos. The integer
        /// fields need no release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // With optionalsOnly true the method returns at once and nothing here is released;
            // callers must pass false to free the strings and nested structs.
            if (optionalsOnly)
            {
                return;
            }

            // optionalsOnly is always false by this point, so each nested Destroy is asked for a
            // full release.
            this.entity_key.Destroy(optionalsOnly);
            this.publisher_entity_key.Destroy(optionalsOnly);
            this.topic_entity_key.Destroy(optionalsOnly);
            // NativeString.Destroy takes no flag; both strings are released the same way.
            this.type_name.Destroy();
            this.topic_name.Destroy();
            this.qos.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies this native struct into the managed sample passed in. The sample is filled in
        /// place rather than returned, and nested members are written through the sample's existing
        /// sub-objects.
        /// </summary>
        public void FromNative(DataWriterDescription sample, bool keysOnly = false)
        {
            this.entity_key.FromNative(
                sample.entity_key, keysOnly);

            // In keys-only mode only entity_key is copied; every other field of the sample keeps
            // its prior value.
            if (keysOnly)
            {
                return;
            }

            // keysOnly is false here, so the nested keys convert in full.
            this.publisher_entity_key.FromNative(
                sample.publisher_entity_key, keysOnly);
            this.topic_entity_key.FromNative(
                sample.topic_entity_key, keysOnly);
            sample.domain_id = this.domain_id;
            sample.host_id = this.host_id;
            sample.process_id = this.process_id;
            // Each string is read back as a new managed string.
            sample.type_name = this.type_name.FromNative();
            sample.topic_name = this.topic_name.FromNative();
            sample.serialized_sample_max_size = this.serialized_sample_max_size;
            sample.serialized_sample_min_size = this.serialized_sample_min_size;
            sample.serialized_key_max_size = this.serialized_key_max_size;
            // qos is filled last; keysOnly is false here, so it converts in full.
            this.qos.FromNative(
                sample.qos, keysOnly);
        }

        /// <summary>
        /// Prepares the struct for a conversion. It zeroes the integers, sets up both strings with
        /// a bound of 256, and forwards both flags to the nested structs. The strings get only
        /// allocateMemory, because NativeString.Initialize takes a bound in place of
        /// allocatePointers.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.entity_key.Initialize(allocatePointers, allocateMemory);
            this.publisher_entity_key.Initialize(allocatePointers, allocateMemory);
            this.topic_entity_key.Initialize(allocatePointers, allocateMemory);
            this.domain_id = 0;
            this.host_id = 0;
            this.process_id = 0;
            // Uses the same bound of 256 that ToNative and CreateString use, so a string accepted
            // by one is within range for the others.
            this.type_name.Initialize(256, allocateMemory);
            this.topic_name.Initialize(256, allocateMemory);
            this.serialized_sample_max_size = 0;
            this.serialized_sample_min_size = 0;
            this.serialized_key_max_size = 0;
            this.qos.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies a managed sample into this native struct, in the reverse direction of FromNative
        /// and in the same member order. In keys-only mode it stops after entity_key.
        /// </summary>
        public void ToNative(DataWriterDescription sample, bool keysOnly = false)
        {
            // Written first so that keys-only calls still produce a usable key.
            this.entity_key.ToNative(
                sample.entity_key, keysOnly);

            if (keysOnly)
            {
                return;
            }

            this.publisher_entity_key.ToNative(
                sample.publisher_entity_key, keysOnly);
            this.topic_entity_key.ToNative(
                sample.topic_entity_key, keysOnly);
            // Copied as-is, with no range checks.
            this.domain_id = sample.domain_id;
            this.host_id = sample.host_id;
            this.process_id = sample.process_id;
            // If type_name is null this throws, and it does so after the keys and integers above
            // have already been written. type_name is checked before topic_name, so a sample with
            // both strings null reports type_name.
            if (sample.type_name == null)
            {
                throw new System.ArgumentNullException(
                    nameof(sample.type_name),
                    "Non-optional string type_name cannot be null.");
            }
            // Passes the 256 bound on to NativeString along with the value.
            this.type_name.ToNative(sample.type_name, 256);
            // Reached only after type_name has been converted, so a null topic_name leaves
            // type_name already stored here.
            if (sample.topic_name == null)
            {
                throw new System.ArgumentNullException(
                    nameof(sample.topic_name),
                    "Non-optional string topic_name cannot be null.");
            }
            // Same bound of 256 as type_name.
            this.topic_name.ToNative(sample.topic_name, 256);
            // The three size fields are plain copies, so negative values pass through unchanged.
            this.serialized_sample_max_size = sample.serialized_sample_max_size;
            this.serialized_sample_min_size = sample.serialized_sample_min_size;
            this.serialized_key_max_size = sample.serialized_key_max_size;
            // qos is converted last, so either null-string exception above leaves it untouched.
            this.qos.ToNative(
                sample.qos, keysOnly);
        }

    }

    /// <summary>
    /// Binds DataWriterDescription to DataWriterDescriptionUnmanaged above. Its member list has to
    /// line up with the fields that struct converts.
    /// </summary>
    internal class DataWriterDescriptionPlugin :
        InterpretedTypePlugin<DataWriterDescription, DataWriterDescriptionUnmanaged>
    {
        /// <summary>
        /// Uses the non-public type variant, the same as the reader plugin.
        /// </summary>
        internal DataWriterDescriptionPlugin()
            : base(
                "global::renlarex.dds.monitoring.DataWriterDescription",
                true, // DataWriterDescriptionUnmanaged is not blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Describes twelve members with ids 0 to 11, in the same order as the fields of
        /// DataWriterDescriptionUnmanaged.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // There is no is_content_filtered member, so every id after topic_entity_key is one
            // lower than in the reader description. For example, type_name is 6 here and 7 there.
            // entity_key again is the only member with its fifth argument set to true.
            var members = new StructMember[] {
                new StructMember(
                    "entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    true,
                    false),
                new StructMember(
                    "publisher_entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1,
                    false,
                    false,
                    false),
                new StructMember(
                    "topic_entity_key",
                    DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2,
                    false,
                    false,
                    false),
                new StructMember(
                    "domain_id",
                    typeFactory.GetPrimitiveType<int>(),
                    3,
                    false,
                    false,
                    false),
                new StructMember(
                    "host_id",
                    typeFactory.GetPrimitiveType<uint>(),
                    4,
                    false,
                    false,
                    false),
                new StructMember(
                    "process_id",
                    typeFactory.GetPrimitiveType<uint>(),
                    5,
                    false,
                    false,
                    false),
                new StructMember(
                    "type_name",
                    typeFactory.CreateString(256),
                    6,
                    false,
                    false,
                    false),
                new StructMember(
                    "topic_name",
                    typeFactory.CreateString(256),
                    7,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_sample_max_size",
                    typeFactory.GetPrimitiveType<int>(),
                    8,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_sample_min_size",
                    typeFactory.GetPrimitiveType<int>(),
                    9,
                    false,
                    false,
                    false),
                new StructMember(
                    "serialized_key_max_size",
                    typeFactory.GetPrimitiveType<int>(),
                    10,
                    false,
                    false,
                    false),
                new StructMember(
                    "qos",
                    DDSMonitoring.DataWriterQosSupport.Instance.GetDynamicTypeInternal(isPublic),
                    11,
                    false,
                    false,
                    false),
            };

            // Names the struct with the "::" scoped form and ties it to the
            // DataWriterDescriptionUnmanaged layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataWriterDescriptionUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::DataWriterDescription")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Wraps a single nested liveliness status and holds no strings directly, so its plugin marks
    /// it blittable.
    /// </summary>
    public struct LivelinessChangedStatusStatisticsUnmanaged :
        INativeTopicType<LivelinessChangedStatusStatistics>
    {
        /// <summary>
        /// The only field; every method here simply delegates to it.
        /// </summary>
        private DDSMonitoring.Implementation.LivelinessChangedStatusUnmanaged status;

        /// <summary>
        /// Returns at once when optionalsOnly is true; otherwise it hands the full release to the
        /// nested status.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // optionalsOnly is false here.
            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Ignores keysOnly and passes false, so the full status is copied back into the sample
        /// even for keys-only calls.
        /// </summary>
        public void FromNative(LivelinessChangedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Forwards both flags unchanged; this wrapper has nothing of its own to set up.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// As in FromNative, keysOnly is ignored and the whole status is converted.
        /// </summary>
        public void ToNative(LivelinessChangedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Pairs LivelinessChangedStatusStatistics with its one-field unmanaged wrapper.
    /// </summary>
    internal class LivelinessChangedStatusStatisticsPlugin :
        InterpretedTypePlugin<LivelinessChangedStatusStatistics, LivelinessChangedStatusStatisticsUnmanaged>
    {
        /// <summary>
        /// Non-public type variant; false for the blittability flag because the wrapper holds only
        /// the nested status.
        /// </summary>
        internal LivelinessChangedStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.LivelinessChangedStatusStatistics",
                false, // LivelinessChangedStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a one-member struct whose status member has id 0 and reuses the liveliness status
        /// type for the same visibility.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.LivelinessChangedStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Mutable struct, named with the "::" scoped form, tied to the wrapper's layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<LivelinessChangedStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::LivelinessChangedStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the sample-rejected status, marked blittable by its plugin.
    /// </summary>
    public struct SampleRejectedStatusStatisticsUnmanaged :
        INativeTopicType<SampleRejectedStatusStatistics>
    {
        private DDSMonitoring.Implementation.SampleRejectedStatusUnmanaged status;

        /// <summary>
        /// Skips all release work when optionalsOnly is true; otherwise it releases the nested
        /// status in full.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Always converts the whole status, because false replaces the caller's keysOnly.
        /// </summary>
        public void FromNative(SampleRejectedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Passes both allocation flags straight through to the nested status.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// The caller's keysOnly is dropped here too; the status is copied in full.
        /// </summary>
        public void ToNative(SampleRejectedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the sample-rejected statistics wrapper.
    /// </summary>
    internal class SampleRejectedStatusStatisticsPlugin :
        InterpretedTypePlugin<SampleRejectedStatusStatistics, SampleRejectedStatusStatisticsUnmanaged>
    {
        internal SampleRejectedStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.SampleRejectedStatusStatistics",
                false, // SampleRejectedStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One member, status, with id 0, typed by the sample-rejected status support for the
        /// requested visibility.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.SampleRejectedStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Registers the struct under its "::" scoped name with mutable extensibility.
            return typeSupportFactory.CreateTypeWithAccessInfo<SampleRejectedStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::SampleRejectedStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the requested-deadline-missed status; it follows the same
    /// delegate-everything pattern as the wrappers above.
    /// </summary>
    public struct RequestedDeadlineMissedStatusStatisticsUnmanaged :
        INativeTopicType<RequestedDeadlineMissedStatusStatistics>
    {
        private DDSMonitoring.Implementation.RequestedDeadlineMissedStatusUnmanaged status;

        /// <summary>
        /// Returns early on optionalsOnly; otherwise it hands the full release to the status.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the native status back in full, whatever keysOnly says.
        /// </summary>
        public void FromNative(RequestedDeadlineMissedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Initialization is entirely delegated to the nested status.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Converts the managed status in full and ignores keysOnly.
        /// </summary>
        public void ToNative(RequestedDeadlineMissedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the deadline-missed statistics wrapper, using the non-public type variant.
    /// </summary>
    internal class RequestedDeadlineMissedStatusStatisticsPlugin :
        InterpretedTypePlugin<RequestedDeadlineMissedStatusStatistics, RequestedDeadlineMissedStatusStatisticsUnmanaged>
    {
        internal RequestedDeadlineMissedStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.RequestedDeadlineMissedStatusStatistics",
                false, // RequestedDeadlineMissedStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a one-member struct; its status member with id 0 uses the deadline-missed status
        /// type.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.RequestedDeadlineMissedStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Ties the scoped struct type to the wrapper's unmanaged layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<RequestedDeadlineMissedStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::RequestedDeadlineMissedStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the requested-incompatible-QoS status.
    /// </summary>
    public struct RequestedIncompatibleQosStatusStatisticsUnmanaged :
        INativeTopicType<RequestedIncompatibleQosStatusStatistics>
    {
        private DDSMonitoring.Implementation.RequestedIncompatibleQosStatusUnmanaged status;

        /// <summary>
        /// Nothing is released when optionalsOnly is true.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Full copy of the status into the managed sample; keysOnly has no effect.
        /// </summary>
        public void FromNative(RequestedIncompatibleQosStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Forwards the allocation flags to the nested status unchanged.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Full copy from the managed sample, with keysOnly ignored.
        /// </summary>
        public void ToNative(RequestedIncompatibleQosStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the incompatible-QoS statistics wrapper.
    /// </summary>
    internal class RequestedIncompatibleQosStatusStatisticsPlugin :
        InterpretedTypePlugin<RequestedIncompatibleQosStatusStatistics, RequestedIncompatibleQosStatusStatisticsUnmanaged>
    {
        internal RequestedIncompatibleQosStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.RequestedIncompatibleQosStatusStatistics",
                false, // RequestedIncompatibleQosStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One member, status, with id 0, reusing the incompatible-QoS status type for this
        /// visibility.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.RequestedIncompatibleQosStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Mutable struct with the "::" scoped name, bound to the wrapper's layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<RequestedIncompatibleQosStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::RequestedIncompatibleQosStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the sample-lost status.
    /// </summary>
    public struct SampleLostStatusStatisticsUnmanaged :
        INativeTopicType<SampleLostStatusStatistics>
    {
        private DDSMonitoring.Implementation.SampleLostStatusUnmanaged status;

        /// <summary>
        /// Early return on optionalsOnly; otherwise it does a full nested release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Always converts the whole status back, because false is passed for keysOnly.
        /// </summary>
        public void FromNative(SampleLostStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Pure delegation to the nested status.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Ignores keysOnly and converts the full status.
        /// </summary>
        public void ToNative(SampleLostStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the sample-lost statistics wrapper.
    /// </summary>
    internal class SampleLostStatusStatisticsPlugin :
        InterpretedTypePlugin<SampleLostStatusStatistics, SampleLostStatusStatisticsUnmanaged>
    {
        internal SampleLostStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.SampleLostStatusStatistics",
                false, // SampleLostStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a one-member struct with status at id 0, typed by the sample-lost status support.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.SampleLostStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Names the struct in "::" scoped form and attaches the wrapper's access info.
            return typeSupportFactory.CreateTypeWithAccessInfo<SampleLostStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::SampleLostStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the subscription-matched status.
    /// </summary>
    public struct SubscriptionMatchedStatusStatisticsUnmanaged :
        INativeTopicType<SubscriptionMatchedStatusStatistics>
    {
        private DDSMonitoring.Implementation.SubscriptionMatchedStatusUnmanaged status;

        /// <summary>
        /// Releases the nested status only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// The status is copied in full regardless of keysOnly.
        /// </summary>
        public void FromNative(SubscriptionMatchedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Both flags go to the nested status unchanged.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Full conversion of the managed status; keysOnly is unused.
        /// </summary>
        public void ToNative(SubscriptionMatchedStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the subscription-matched statistics wrapper.
    /// </summary>
    internal class SubscriptionMatchedStatusStatisticsPlugin :
        InterpretedTypePlugin<SubscriptionMatchedStatusStatistics, SubscriptionMatchedStatusStatisticsUnmanaged>
    {
        internal SubscriptionMatchedStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.SubscriptionMatchedStatusStatistics",
                false, // SubscriptionMatchedStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One member, status, with id 0, reusing the subscription-matched status type for this
        /// visibility.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.SubscriptionMatchedStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Mutable scoped struct tied to the wrapper's unmanaged layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<SubscriptionMatchedStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::SubscriptionMatchedStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the reader cache status.
    /// </summary>
    public struct DataReaderCacheStatusStatisticsUnmanaged :
        INativeTopicType<DataReaderCacheStatusStatistics>
    {
        private DDSMonitoring.Implementation.DataReaderCacheStatusUnmanaged status;

        /// <summary>
        /// Returns without releasing anything when optionalsOnly is true.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the whole cache status back, because false replaces the caller's keysOnly.
        /// </summary>
        public void FromNative(DataReaderCacheStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Delegates initialization to the nested cache status.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Full conversion from the managed sample; keysOnly is ignored.
        /// </summary>
        public void ToNative(DataReaderCacheStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the reader cache statistics wrapper.
    /// </summary>
    internal class DataReaderCacheStatusStatisticsPlugin :
        InterpretedTypePlugin<DataReaderCacheStatusStatistics, DataReaderCacheStatusStatisticsUnmanaged>
    {
        internal DataReaderCacheStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.DataReaderCacheStatusStatistics",
                false, // DataReaderCacheStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a one-member struct whose status member with id 0 uses the reader cache status
        /// type.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.DataReaderCacheStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Registers the scoped name with mutable extensibility for the cache statistics
            // wrapper.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderCacheStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::DataReaderCacheStatusStatistics")
                .AddMembers(members));
        }

    }

    /// <summary>
    /// Single-field wrapper around the reader protocol status, the last of the statistics wrappers.
    /// </summary>
    public struct DataReaderProtocolStatusStatisticsUnmanaged :
        INativeTopicType<DataReaderProtocolStatusStatistics>
    {
        private DDSMonitoring.Implementation.DataReaderProtocolStatusUnmanaged status;

        /// <summary>
        /// The same early return on optionalsOnly as every other Destroy in this file.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.status.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the full protocol status into the sample; keysOnly has no effect.
        /// </summary>
        public void FromNative(DataReaderProtocolStatusStatistics sample, bool keysOnly = false)
        {
            this.status.FromNative(
                sample.status, false);
        }

        /// <summary>
        /// Forwards the allocation flags to the nested protocol status.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.status.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Full conversion of the managed protocol status, ignoring keysOnly.
        /// </summary>
        public void ToNative(DataReaderProtocolStatusStatistics sample, bool keysOnly = false)
        {
            this.status.ToNative(
                sample.status, false);
        }

    }

    /// <summary>
    /// Plugin for the reader protocol statistics wrapper.
    /// </summary>
    internal class DataReaderProtocolStatusStatisticsPlugin :
        InterpretedTypePlugin<DataReaderProtocolStatusStatistics, DataReaderProtocolStatusStatisticsUnmanaged>
    {
        internal DataReaderProtocolStatusStatisticsPlugin()
            : base(
                "global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics",
                false, // DataReaderProtocolStatusStatisticsUnmanaged is blittable
                CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One member, status, with id 0, typed by the reader protocol status support for the
        /// requested visibility.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[] {
                new StructMember(
                    "status",
                    DDSMonitoring.DataReaderProtocolStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0,
                    false,
                    false,
                    false),
            };

            // Builds the mutable scoped struct and binds it to the protocol statistics wrapper's
            // layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderProtocolStatusStatisticsUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::DataReaderProtocolStatusStatistics")
                .AddMembers(members));
        }

    }

}
