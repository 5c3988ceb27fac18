/*
 * Converts monitoring QoS data between managed sample objects and flat unmanaged structs, and
 * describes those layouts to the middleware's dynamic type system. Each Unmanaged struct
 * implements the four INativeTopicType calls. Initialize sets fields to zero or a default and
 * recurses into nested structs. ToNative copies a managed sample into the struct, and FromNative
 * copies the struct back into a sample. Destroy walks the nested structs. Booleans are held as
 * bytes and converted on every copy, and each plugin class builds a named struct or enum type
 * whose members follow the struct's field order, taking nested types from their Support
 * singletons.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DDSMonitoring.Implementation {
    /// <summary>
    /// Holds the publisher protocol policy's single flag as a byte. Each copy converts between that
    /// byte and the sample's bool.
    /// </summary>
    public struct PublisherProtocolQosPolicyUnmanaged : INativeTopicType<PublisherProtocolQosPolicy> {

        /// <summary>
        /// After ToNative this is 0 or 1. Any nonzero value read back through FromNative becomes
        /// true.
        /// </summary>
        private byte vendor_specific_entity;

        /// <summary>
        /// The only field is a plain byte and owns no memory, so there is nothing to release,
        /// whichever value optionalsOnly has.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }

        /// <summary>
        /// Writes into the sample object passed in. keysOnly is never consulted, so the flag is
        /// always copied. For example, a stored byte of 1 gives true, and 0 gives false.
        /// </summary>
        public void FromNative(PublisherProtocolQosPolicy sample, bool keysOnly = false) {
            sample.vendor_specific_entity = Convert.ToBoolean(this.vendor_specific_entity);
        }

        /// <summary>
        /// Both allocation flags are ignored because the struct has no pointers. Setting the byte
        /// to 0 makes the flag read back as false.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.vendor_specific_entity = 0;
        }

        /// <summary>
        /// Convert.ToByte maps true to 1 and false to 0. A sample round-tripped through ToNative
        /// and then FromNative therefore returns the same bool.
        /// </summary>
        public void ToNative(PublisherProtocolQosPolicy sample, bool keysOnly = false) {
            this.vendor_specific_entity = Convert.ToByte(sample.vendor_specific_entity);
        }
    }

    /// <summary>
    /// Pairs the managed PublisherProtocolQosPolicy class with its unmanaged struct for the
    /// interpreted plugin base, using the type that CreateDynamicType builds.
    /// </summary>
    internal class PublisherProtocolQosPolicyPlugin : InterpretedTypePlugin<PublisherProtocolQosPolicy, PublisherProtocolQosPolicyUnmanaged> {

        /// <summary>
        /// Hands the base class a dotted global name, false, and the dynamic type built with
        /// isPublic false, so registration uses the factory that GetTypeFactory returns for false.
        /// </summary>
        internal PublisherProtocolQosPolicyPlugin()  : base("global::DDSMonitoring.PublisherProtocolQosPolicy", false, CreateDynamicType(false)) {
        }

        /// <summary>
        /// Builds a fresh type on every call from the factory chosen by isPublic. The single member
        /// is a bool at index 0, matching the struct's one byte field.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        TypeSupportFactory tsFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
        StructMember[] member = new StructMember[1] {
            new StructMember("vendor_specific_entity", factory.GetPrimitiveType<bool>(), 0,
                false, false, false)
        };
        // CreateTypeWithAccessInfo ties the built type to PublisherProtocolQosPolicyUnmanaged. The
        // type name uses :: scoping, unlike the dotted global name given to the plugin's base
        // constructor.
        return tsFactory.CreateTypeWithAccessInfo<PublisherProtocolQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible)
        .WithName("DDSMonitoring::PublisherProtocolQosPolicy").AddMembers(member));
        }
    }
    /// <summary>
    /// Aggregates eight nested policy structs. Every method forwards to each member in declaration
    /// order and adds no logic of its own.
    /// </summary>
    public struct PublisherQosUnmanaged : INativeTopicType<PublisherQos> {

        /// <summary>
        /// These fields are mutable value types, and calls such as presentation.ToNative change the
        /// stored struct only because the fields are not readonly. If they were marked readonly,
        /// each call would run on a temporary copy and its writes would be lost.
        /// </summary>
        private PresentationQosPolicyUnmanaged presentation;

        private PartitionQosPolicyUnmanaged partition;

        private GroupDataQosPolicyUnmanaged group_data;

        private EntityFactoryQosPolicyUnmanaged entity_factory;

        private AsynchronousPublisherQosPolicyUnmanaged asynchronous_publisher;

        private ExclusiveAreaQosPolicyUnmanaged exclusive_area;

        private PublisherProtocolQosPolicyUnmanaged protocol;

        private EntityNameQosPolicyUnmanaged publisher_name;

        /// <summary>
        /// When optionalsOnly is true the method returns at once, so nested structs are released
        /// only on a full Destroy. Each nested struct then receives false.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            if (optionalsOnly) {
                return;
            }
            presentation.Destroy(optionalsOnly);
            partition.Destroy(optionalsOnly);
            group_data.Destroy(optionalsOnly);
            entity_factory.Destroy(optionalsOnly);
            asynchronous_publisher.Destroy(optionalsOnly);
            exclusive_area.Destroy(optionalsOnly);
            protocol.Destroy(optionalsOnly);
            publisher_name.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fills the sample's eight member objects from the matching nested structs. keysOnly is
        /// ignored and false is passed down, so the whole tree is copied every time.
        /// </summary>
        public void FromNative(PublisherQos sample, bool keysOnly = false) {
            presentation.FromNative(sample.presentation, false);
            partition.FromNative(sample.partition, false);
            group_data.FromNative(sample.group_data, false);
            entity_factory.FromNative(sample.entity_factory, false);
            asynchronous_publisher.FromNative(sample.asynchronous_publisher, false);
            exclusive_area.FromNative(sample.exclusive_area, false);
            protocol.FromNative(sample.protocol, false);
            publisher_name.FromNative(sample.publisher_name, false);
        }

        /// <summary>
        /// Passes the caller's allocation flags unchanged to all eight members. Any nested struct
        /// that does allocate therefore sees the same choice as its parent.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            presentation.Initialize(allocatePointers, allocateMemory);
            partition.Initialize(allocatePointers, allocateMemory);
            group_data.Initialize(allocatePointers, allocateMemory);
            entity_factory.Initialize(allocatePointers, allocateMemory);
            asynchronous_publisher.Initialize(allocatePointers, allocateMemory);
            exclusive_area.Initialize(allocatePointers, allocateMemory);
            protocol.Initialize(allocatePointers, allocateMemory);
            publisher_name.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Mirrors FromNative with the same eight members in the same order, here reading from the
        /// sample into the nested structs.
        /// </summary>
        public void ToNative(PublisherQos sample, bool keysOnly = false) {
            presentation.ToNative(sample.presentation, false);
            partition.ToNative(sample.partition, false);
            group_data.ToNative(sample.group_data, false);
            entity_factory.ToNative(sample.entity_factory, false);
            asynchronous_publisher.ToNative(sample.asynchronous_publisher, false);
            exclusive_area.ToNative(sample.exclusive_area, false);
            protocol.ToNative(sample.protocol, false);
            publisher_name.ToNative(sample.publisher_name, false);
        }
    }

    /// <summary>
    /// Describes PublisherQos to the dynamic type system as a struct built from eight nested policy
    /// types.
    /// </summary>
    internal class PublisherQosPlugin : InterpretedTypePlugin<PublisherQos, PublisherQosUnmanaged> {

        internal PublisherQosPlugin()  : base("global::DDSMonitoring.PublisherQos", false, CreateDynamicType(false)) {
        }

        /// <summary>
        /// Each nested member type comes from that policy's Support singleton with the same
        /// isPublic value. The whole type tree is therefore built from one factory choice.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        TypeSupportFactory tsFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
        // Indexes 0 to 7 follow the field order of PublisherQosUnmanaged. Adding a policy means
        // adding a field, a forwarding call in each of the four struct methods, and an entry here;
        // the array size must also grow, or the initializer will not compile.
        StructMember[] member = new StructMember[8] {
            new StructMember("presentation", PresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 0,
                false, false, false)
            , new StructMember("partition", PartitionQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 1,
                false, false, false)
            , new StructMember("group_data", GroupDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 2,
                false, false, false)
            , new StructMember("entity_factory", EntityFactoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 3,
                false, false, false)
            , new StructMember("asynchronous_publisher", AsynchronousPublisherQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 4,
                false, false, false)
            , new StructMember("exclusive_area", ExclusiveAreaQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 5,
                false, false, false)
            , new StructMember("protocol", PublisherProtocolQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 6,
                false, false, false)
            , new StructMember("publisher_name", EntityNameQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 7,
                false, false, false)
        };
        // Declared Mutable, unlike the Extensible policy structs in this document. Under XTypes, a
        // mutable struct's members are matched by member id rather than by position.
        return tsFactory.CreateTypeWithAccessInfo<PublisherQosUnmanaged>(factory.BuildStruct().WithExtensibility(ExtensibilityKind.Mutable)
        .WithName("DDSMonitoring::PublisherQos").AddMembers(member));
        }
    }
    /// <summary>
    /// Describes DataReaderInstanceRemovalKind as a dynamic enum. The unmanaged structs below store
    /// the C# enum value directly, so this plugin only supplies the type description.
    /// </summary>
    internal class DataReaderInstanceRemovalKindPlugin : EnumTypePlugin {

        /// <summary>
        /// Builds the enum with isPublic false, the same factory choice the struct plugins make.
        /// </summary>
        public DataReaderInstanceRemovalKindPlugin() : base(DataReaderInstanceRemovalKindPlugin.CreateDynamicType(false)) {
        }

        /// <summary>
        /// Each member's ordinal is cast from the C# enum, which keeps the dynamic enum's values
        /// numerically in line with DataReaderInstanceRemovalKind. Extensibility is set after the
        /// four members, and Create then finishes the type.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true) {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        return factory.BuildEnum()
        .WithName("DDSMonitoring::DataReaderInstanceRemovalKind")
        .AddMember(new EnumMember("NO_INSTANCE_REMOVAL", (int)DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL))
        .AddMember(new EnumMember("EMPTY_INSTANCE_REMOVAL", (int)DataReaderInstanceRemovalKind.EMPTY_INSTANCE_REMOVAL))
        .AddMember(new EnumMember("FULLY_PROCESSED_INSTANCE_REMOVAL", (int)DataReaderInstanceRemovalKind.FULLY_PROCESSED_INSTANCE_REMOVAL))
        .AddMember(new EnumMember("ANY_INSTANCE_REMOVAL", (int)DataReaderInstanceRemovalKind.ANY_INSTANCE_REMOVAL))
        .WithExtensibility(ExtensibilityKind.Extensible).Create();
        }
    }
    /// <summary>
    /// Three instance-removal settings, each copied as an enum value with no conversion step.
    /// </summary>
    public struct DDS_DataReaderResourceLimitsInstanceReplacementSettingsUnmanaged : INativeTopicType<DDS_DataReaderResourceLimitsInstanceReplacementSettings> {

        private DataReaderInstanceRemovalKind alive_instance_removal;

        private DataReaderInstanceRemovalKind disposed_instance_removal;

        private DataReaderInstanceRemovalKind no_writers_instance_removal;

        /// <summary>
        /// The enum fields own no memory, so there is nothing to release.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }

        /// <summary>
        /// Plain assignment for each field, with no range check. A numeric value outside the four
        /// named kinds passes through unchanged.
        /// </summary>
        public void FromNative(DDS_DataReaderResourceLimitsInstanceReplacementSettings sample, bool keysOnly = false) {
            sample.alive_instance_removal = this.alive_instance_removal;
            sample.disposed_instance_removal = this.disposed_instance_removal;
            sample.no_writers_instance_removal = this.no_writers_instance_removal;
        }

        /// <summary>
        /// Every kind starts as NO_INSTANCE_REMOVAL. The allocation flags play no part here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.alive_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
            this.disposed_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
            this.no_writers_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
        }

        /// <summary>
        /// Same three assignments as FromNative, run in the opposite direction, from the sample
        /// into this struct.
        /// </summary>
        public void ToNative(DDS_DataReaderResourceLimitsInstanceReplacementSettings sample, bool keysOnly = false) {
            this.alive_instance_removal = sample.alive_instance_removal;
            this.disposed_instance_removal = sample.disposed_instance_removal;
            this.no_writers_instance_removal = sample.no_writers_instance_removal;
        }
    }

    internal class DDS_DataReaderResourceLimitsInstanceReplacementSettingsPlugin : InterpretedTypePlugin<DDS_DataReaderResourceLimitsInstanceReplacementSettings, DDS_DataReaderResourceLimitsInstanceReplacementSettingsUnmanaged> {

        /// <summary>
        /// Registers under a dotted global name with isPublic false, matching the other plugins.
        /// </summary>
        internal DDS_DataReaderResourceLimitsInstanceReplacementSettingsPlugin()  : base("global::DDSMonitoring.DDS_DataReaderResourceLimitsInstanceReplacementSettings", false, CreateDynamicType(false)) {
        }

        /// <summary>
        /// All three members share one enum type, fetched from DataReaderInstanceRemovalKindSupport
        /// with the caller's isPublic value.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        TypeSupportFactory tsFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
        // Indexes 0 to 2 follow the struct's field order: alive, disposed, then no-writers.
        StructMember[] member = new StructMember[3] {
            new StructMember("alive_instance_removal", DataReaderInstanceRemovalKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0,
                false, false, false)
            , new StructMember("disposed_instance_removal", DataReaderInstanceRemovalKindSupport.Instance.GetDynamicTypeInternal(isPublic), 1,
                false, false, false)
            , new StructMember("no_writers_instance_removal", DataReaderInstanceRemovalKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2,
                false, false, false)
        };
        return tsFactory.CreateTypeWithAccessInfo<DDS_DataReaderResourceLimitsInstanceReplacementSettingsUnmanaged>(factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible)
        .WithName("DDSMonitoring::DDS_DataReaderResourceLimitsInstanceReplacementSettings").AddMembers(member));
        }
    }
    /// <summary>
    /// Reader resource limits made up of 24 ints, 3 bools held as bytes, and 2 nested structs.
    /// These 29 fields line up, in order, with members 0 to 28 in the plugin below.
    /// </summary>
    public struct DataReaderResourceLimitsQosPolicyUnmanaged : INativeTopicType<DataReaderResourceLimitsQosPolicy> {

        private int max_remote_writers;

        private int max_remote_writers_per_instance;

        private int max_samples_per_remote_writer;

        private int max_infos;

        private int initial_remote_writers;

        private int initial_remote_writers_per_instance;

        private int initial_infos;

        private int initial_outstanding_reads;

        private int max_outstanding_reads;

        private int max_samples_per_read;

        /// <summary>
        /// A bool kept as a byte, like dynamically_allocate_fragmented_samples and
        /// keep_minimum_state_for_instances. ToNative writes 0 or 1 into it.
        /// </summary>
        private byte disable_fragmentation_support;

        private int max_fragmented_samples;

        private int initial_fragmented_samples;

        private int max_fragmented_samples_per_remote_writer;

        private int max_fragments_per_sample;

        private byte dynamically_allocate_fragmented_samples;

        private int max_total_instances;

        private int max_remote_virtual_writers;

        private int intial_remote_virtual_writers;

        private int max_remote_virtual_writers_per_instance;

        private int initial_remote_virtual_writers_per_instance;

        private int max_remote_writers_per_sample;

        private int max_query_condition_filters;

        private int max_app_ack_response_length;

        private byte keep_minimum_state_for_instances;

        private int initial_topic_queries;

        private int max_topic_queries;

        /// <summary>
        /// A nested struct whose Initialize, Destroy and copy calls are forwarded from this
        /// struct's methods.
        /// </summary>
        private AllocationSettings_tUnmanaged shmem_ref_transfer_mode_attached_segment_allocation;

        private DDS_DataReaderResourceLimitsInstanceReplacementSettingsUnmanaged instance_replacement;

        /// <summary>
        /// Only the two nested structs are destroyed; the int and byte fields hold no resources.
        /// With optionalsOnly true, nothing is done.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            if (optionalsOnly) {
                return;
            }
            shmem_ref_transfer_mode_attached_segment_allocation.Destroy(optionalsOnly);
            instance_replacement.Destroy(optionalsOnly);
        }

        /// <summary>
        /// The ints copy directly. The three byte flags go through Convert.ToBoolean, so any
        /// nonzero byte becomes true. The two nested structs fill the sample's sub-objects last.
        /// </summary>
        public void FromNative(DataReaderResourceLimitsQosPolicy sample, bool keysOnly = false) {
            sample.max_remote_writers = this.max_remote_writers;
            sample.max_remote_writers_per_instance = this.max_remote_writers_per_instance;
            sample.max_samples_per_remote_writer = this.max_samples_per_remote_writer;
            sample.max_infos = this.max_infos;
            sample.initial_remote_writers = this.initial_remote_writers;
            sample.initial_remote_writers_per_instance = this.initial_remote_writers_per_instance;
            sample.initial_infos = this.initial_infos;
            sample.initial_outstanding_reads = this.initial_outstanding_reads;
            sample.max_outstanding_reads = this.max_outstanding_reads;
            sample.max_samples_per_read = this.max_samples_per_read;
            sample.disable_fragmentation_support = Convert.ToBoolean(this.disable_fragmentation_support);
            sample.max_fragmented_samples = this.max_fragmented_samples;
            sample.initial_fragmented_samples = this.initial_fragmented_samples;
            sample.max_fragmented_samples_per_remote_writer = this.max_fragmented_samples_per_remote_writer;
            sample.max_fragments_per_sample = this.max_fragments_per_sample;
            sample.dynamically_allocate_fragmented_samples = Convert.ToBoolean(this.dynamically_allocate_fragmented_samples);
            sample.max_total_instances = this.max_total_instances;
            sample.max_remote_virtual_writers = this.max_remote_virtual_writers;
            sample.intial_remote_virtual_writers = this.intial_remote_virtual_writers;
            sample.max_remote_virtual_writers_per_instance = this.max_remote_virtual_writers_per_instance;
            sample.initial_remote_virtual_writers_per_instance = this.initial_remote_virtual_writers_per_instance;
            sample.max_remote_writers_per_sample = this.max_remote_writers_per_sample;
            sample.max_query_condition_filters = this.max_query_condition_filters;
            sample.max_app_ack_response_length = this.max_app_ack_response_length;
            sample.keep_minimum_state_for_instances = Convert.ToBoolean(this.keep_minimum_state_for_instances);
            sample.initial_topic_queries = this.initial_topic_queries;
            sample.max_topic_queries = this.max_topic_queries;
            shmem_ref_transfer_mode_attached_segment_allocation.FromNative(sample.shmem_ref_transfer_mode_attached_segment_allocation, false);
            instance_replacement.FromNative(sample.instance_replacement, false);
        }

        /// <summary>
        /// Sets every int and flag to zero, then initializes the nested structs with the caller's
        /// flags. Through that call, the replacement settings start at NO_INSTANCE_REMOVAL.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.max_remote_writers = 0;
            this.max_remote_writers_per_instance = 0;
            this.max_samples_per_remote_writer = 0;
            this.max_infos = 0;
            this.initial_remote_writers = 0;
            this.initial_remote_writers_per_instance = 0;
            this.initial_infos = 0;
            this.initial_outstanding_reads = 0;
            this.max_outstanding_reads = 0;
            this.max_samples_per_read = 0;
            this.disable_fragmentation_support = 0;
            this.max_fragmented_samples = 0;
            this.initial_fragmented_samples = 0;
            this.max_fragmented_samples_per_remote_writer = 0;
            this.max_fragments_per_sample = 0;
            this.dynamically_allocate_fragmented_samples = 0;
            this.max_total_instances = 0;
            this.max_remote_virtual_writers = 0;
            this.intial_remote_virtual_writers = 0;
            this.max_remote_virtual_writers_per_instance = 0;
            this.initial_remote_virtual_writers_per_instance = 0;
            this.max_remote_writers_per_sample = 0;
            this.max_query_condition_filters = 0;
            this.max_app_ack_response_length = 0;
            this.keep_minimum_state_for_instances = 0;
            this.initial_topic_queries = 0;
            this.max_topic_queries = 0;
            shmem_ref_transfer_mode_attached_segment_allocation.Initialize(allocatePointers, allocateMemory);
            instance_replacement.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Reverses FromNative in the same field order. For example, a sample with
        /// max_remote_writers 64 and disable_fragmentation_support true stores 64 and 1.
        /// </summary>
        public void ToNative(DataReaderResourceLimitsQosPolicy sample, bool keysOnly = false) {
            this.max_remote_writers = sample.max_remote_writers;
            this.max_remote_writers_per_instance = sample.max_remote_writers_per_instance;
            this.max_samples_per_remote_writer = sample.max_samples_per_remote_writer;
            this.max_infos = sample.max_infos;
            this.initial_remote_writers = sample.initial_remote_writers;
            this.initial_remote_writers_per_instance = sample.initial_remote_writers_per_instance;
            this.initial_infos = sample.initial_infos;
            this.initial_outstanding_reads = sample.initial_outstanding_reads;
            this.max_outstanding_reads = sample.max_outstanding_reads;
            this.max_samples_per_read = sample.max_samples_per_read;
            this.disable_fragmentation_support = Convert.ToByte(sample.disable_fragmentation_support);
            this.max_fragmented_samples = sample.max_fragmented_samples;
            this.initial_fragmented_samples = sample.initial_fragmented_samples;
            this.max_fragmented_samples_per_remote_writer = sample.max_fragmented_samples_per_remote_writer;
            this.max_fragments_per_sample = sample.max_fragments_per_sample;
            this.dynamically_allocate_fragmented_samples = Convert.ToByte(sample.dynamically_allocate_fragmented_samples);
            this.max_total_instances = sample.max_total_instances;
            this.max_remote_virtual_writers = sample.max_remote_virtual_writers;
            this.intial_remote_virtual_writers = sample.intial_remote_virtual_writers;
            this.max_remote_virtual_writers_per_instance = sample.max_remote_virtual_writers_per_instance;
            this.initial_remote_virtual_writers_per_instance = sample.initial_remote_virtual_writers_per_instance;
            this.max_remote_writers_per_sample = sample.max_remote_writers_per_sample;
            this.max_query_condition_filters = sample.max_query_condition_filters;
            this.max_app_ack_response_length = sample.max_app_ack_response_length;
            this.keep_minimum_state_for_instances = Convert.ToByte(sample.keep_minimum_state_for_instances);
            this.initial_topic_queries = sample.initial_topic_queries;
            this.max_topic_queries = sample.max_topic_queries;
            shmem_ref_transfer_mode_attached_segment_allocation.ToNative(sample.shmem_ref_transfer_mode_attached_segment_allocation, false);
            instance_replacement.ToNative(sample.instance_replacement, false);
        }
    }

    internal class DataReaderResourceLimitsQosPolicyPlugin : InterpretedTypePlugin<DataReaderResourceLimitsQosPolicy, DataReaderResourceLimitsQosPolicyUnmanaged> {

        /// <summary>
        /// Registers under a dotted global name and builds its type with isPublic false.
        /// </summary>
        internal DataReaderResourceLimitsQosPolicyPlugin()  : base("global::DDSMonitoring.DataReaderResourceLimitsQosPolicy", false, CreateDynamicType(false)) {
        }

        /// <summary>
        /// Primitive member types come from the selected factory, and the two nested types come
        /// from their Support singletons with the same isPublic value.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
        DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        TypeSupportFactory tsFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
        // The declared size, 29, must equal the number of entries, or the array initializer fails
        // to compile. The int and bool members sit at the same indexes as the corresponding struct
        // fields.
        StructMember[] member = new StructMember[29] {
            new StructMember("max_remote_writers", factory.GetPrimitiveType<int>(), 0,
                false, false, false)
            , new StructMember("max_remote_writers_per_instance", factory.GetPrimitiveType<int>(), 1,
                false, false, false)
            , new StructMember("max_samples_per_remote_writer", factory.GetPrimitiveType<int>(), 2,
                false, false, false)
            , new StructMember("max_infos", factory.GetPrimitiveType<int>(), 3,
                false, false, false)
            , new StructMember("initial_remote_writers", factory.GetPrimitiveType<int>(), 4,
                false, false, false)
            , new StructMember("initial_remote_writers_per_instance", factory.GetPrimitiveType<int>(), 5,
                false, false, false)
            , new StructMember("initial_infos", factory.GetPrimitiveType<int>(), 6,
                false, false, false)
            , new StructMember("initial_outstanding_reads", factory.GetPrimitiveType<int>(), 7,
                false, false, false)
            , new StructMember("max_outstanding_reads", factory.GetPrimitiveType<int>(), 8,
                false, false, false)
            , new StructMember("max_samples_per_read", factory.GetPrimitiveType<int>(), 9,
                false, false, false)
            , new StructMember("disable_fragmentation_support", factory.GetPrimitiveType<bool>(), 10,
                false, false, false)
            , new StructMember("max_fragmented_samples", factory.GetPrimitiveType<int>(), 11,
                false, false, false)
            , new StructMember("initial_fragmented_samples", factory.GetPrimitiveType<int>(), 12,
                false, false, false)
            , new StructMember("max_fragmented_samples_per_remote_writer", factory.GetPrimitiveType<int>(), 13,
                false, false, false)
            , new StructMember("max_fragments_per_sample", factory.GetPrimitiveType<int>(), 14,
                false, false, false)
            , new StructMember("dynamically_allocate_fragmented_samples", factory.GetPrimitiveType<bool>(), 15,
                false, false, false)
            , new StructMember("max_total_instances", factory.GetPrimitiveType<int>(), 16,
                false, false, false)
            , new StructMember("max_remote_virtual_writers", factory.GetPrimitiveType<int>(), 17,
                false, false, false)
            , new StructMember("intial_remote_virtual_writers", factory.GetPrimitiveType<int>(), 18,
                false, false, false)
            , new StructMember("max_remote_virtual_writers_per_instance", factory.GetPrimitiveType<int>(), 19,
                false, false, false)
            , new StructMember("initial_remote_virtual_writers_per_instance", factory.GetPrimitiveType<int>(), 20,
                false, false, false)
            , new StructMember("max_remote_writers_per_sample", factory.GetPrimitiveType<int>(), 21,
                false, false, false)
            , new StructMember("max_query_condition_filters", factory.GetPrimitiveType<int>(), 22,
                false, false, false)
            , new StructMember("max_app_ack_response_length", factory.GetPrimitiveType<int>(), 23,
                false, false, false)
            , new StructMember("keep_minimum_state_for_instances", factory.GetPrimitiveType<bool>(), 24,
                false, false, false)
            , new StructMember("initial_topic_queries", factory.GetPrimitiveType<int>(), 25,
                false, false, false)
            , new StructMember("max_topic_queries", factory.GetPrimitiveType<int>(), 26,
                false, false, false)
            , new StructMember("shmem_ref_transfer_mode_attached_segment_allocation", AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic), 27,
                false, false, false)
            , new StructMember("instance_replacement", DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport.Instance.GetDynamicTypeInternal(isPublic), 28,
                false, false, false)
        };
        // Declared Extensible and named with :: scoping, like the other policy structs here, then
        // tied to DataReaderResourceLimitsQosPolicyUnmanaged.
        return tsFactory.CreateTypeWithAccessInfo<DataReaderResourceLimitsQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible)
        .WithName("DDSMonitoring::DataReaderResourceLimitsQosPolicy").AddMembers(member));
        }
    }
    /// <summary>
    /// Protocol settings for a reader, with a GUID struct and an RTPS reliable-reader struct nested
    /// among primitive fields. Six flags are kept as bytes.
    /// </summary>
    public struct DataReaderProtocolQosPolicyUnmanaged : INativeTopicType<DataReaderProtocolQosPolicy> {

        private GUID_tUnmanaged virtual_guid;

        /// <summary>
        /// An unsigned id, copied as-is in both directions with no conversion.
        /// </summary>
        private uint rtps_object_id;

        private byte expects_inline_qos;

        private byte disable_positive_acks;

        private byte propagate_dispose_of_unregistered_instances;

        private RtpsReliableReaderProtocol_tUnmanaged rtps_reliable_reader;

        private byte vendor_specific_entity;

        private byte propagate_unregister_of_disposed_instances;

        private byte meta_entity;

        /// <summary>
        /// Releases only the two nested structs, and nothing at all when optionalsOnly is true.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            if (optionalsOnly) {
                return;
            }
            virtual_guid.Destroy(optionalsOnly);
            rtps_reliable_reader.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Works down the fields in declaration order, calling the nested structs at the points
        /// where they sit between the flags. keysOnly is not used, and false is passed down.
        /// </summary>
        public void FromNative(DataReaderProtocolQosPolicy sample, bool keysOnly = false) {
            virtual_guid.FromNative(sample.virtual_guid, false);
            sample.rtps_object_id = this.rtps_object_id;
            sample.expects_inline_qos = Convert.ToBoolean(this.expects_inline_qos);
            sample.disable_positive_acks = Convert.ToBoolean(this.disable_positive_acks);
            sample.propagate_dispose_of_unregistered_instances = Convert.ToBoolean(this.propagate_dispose_of_unregistered_instances);
            rtps_reliable_reader.FromNative(sample.rtps_reliable_reader, false);
            sample.vendor_specific_entity = Convert.ToBoolean(this.vendor_specific_entity);
            sample.propagate_unregister_of_disposed_instances = Convert.ToBoolean(this.propagate_unregister_of_disposed_instances);
            sample.meta_entity = Convert.ToBoolean(this.meta_entity);
        }

        /// <summary>
        /// Sets the id and all six flags to zero, so every flag reads back false. The GUID and
        /// reliable-reader structs receive the caller's allocation flags.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            virtual_guid.Initialize(allocatePointers, allocateMemory);
            this.rtps_object_id = 0;
            this.expects_inline_qos = 0;
            this.disable_positive_acks = 0;
            this.propagate_dispose_of_unregistered_instances = 0;
            rtps_reliable_reader.Initialize(allocatePointers, allocateMemory);
            this.vendor_specific_entity = 0;
            this.propagate_unregister_of_disposed_instances = 0;
            this.meta_entity = 0;
        }

        /// <summary>
        /// Uses the same order as FromNative. Each bool is stored as 0 or 1, and the nested structs
        /// read from the sample's matching sub-objects.
        /// </summary>
        public void ToNative(DataReaderProtocolQosPolicy sample, bool keysOnly = false) {
            virtual_guid.ToNative(sample.virtual_guid, false);
            this.rtps_object_id = sample.rtps_object_id;
            this.expects_inline_qos = Convert.ToByte(sample.expects_inline_qos);
            this.disable_positive_acks = Convert.ToByte(sample.disable_positive_acks);
            this.propagate_dispose_of_unregistered_instances = Convert.ToByte(sample.propagate_dispose_of_unregistered_instances);
            rtps_reliable_reader.ToNative(sample.rtps_reliable_reader, false);
            this.vendor_specific_entity = Convert.ToByte(sample.vendor_specific_entity);
            this.propagate_unregister_of_disposed_instances = Convert.ToByte(sample.propagate_unregister_of_disposed_instances);
            this.meta_entity = Convert.ToByte(sample.meta_entity);
        }
    }
}
