/*
 * Describes a set of monitoring data types to the Renlarex DDS runtime and copies their values
 * between managed samples and native memory. Each plugin class hands its base constructor a
 * dynamic type built by its CreateDynamicType(false). That method takes a type factory and a
 * type-support factory from the service environment, then builds either an appendable struct with
 * indexed members or an alias over uint, registered against the matching unmanaged struct. Each
 * unmanaged struct mirrors the type's fields: Initialize sets defaults, ToNative reads a sample
 * into the native fields, FromNative writes them back into a sample, and Destroy releases nested
 * sequences and structs. Nested types are handled by their own Support singletons and unmanaged
 * structs, with the isPublic flag passed down.
 */
namespace DDSMonitoring.Implementation {
    /// <summary>
    /// Plugin pairing the managed ReliableReaderActivityChangedStatus with its unmanaged mirror;
    /// its whole type description is produced once, while the constructor runs.
    /// </summary>
    internal class ReliableReaderActivityChangedStatusPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ReliableReaderActivityChangedStatus, global::DDSMonitoring.Implementation.ReliableReaderActivityChangedStatusUnmanaged> {
        /// <summary>
        /// Passes false so the description is built from the non-public type factory; the string
        /// names the managed type with its global:: prefix.
        /// </summary>
        internal ReliableReaderActivityChangedStatusPlugin() : base("global::DDSMonitoring.ReliableReaderActivityChangedStatus", false, CreateDynamicType(false)) {
        }
        /// <summary>
        /// Builds the struct description; callers that omit the argument get isPublic = true and so
        /// the public type factory.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            // The same isPublic value is forwarded to the nested InstanceHandle_t lookup below, so
            // the struct and its nested member come from the same factory choice.
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Members get indices 0 to 4 in the order listed: four int counters and then the
            // nested instance handle; every member passes the same three false flags.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("active_count", dynamicFactory.GetPrimitiveType<int>(), 0, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("inactive_count", dynamicFactory.GetPrimitiveType<int>(), 1, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("active_count_change", dynamicFactory.GetPrimitiveType<int>(), 2, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("inactive_count_change", dynamicFactory.GetPrimitiveType<int>(), 3, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("last_instance_handle", global::DDSMonitoring.InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false)};
            // The chain marks the struct Appendable, gives it the IDL-style scoped name with "::",
            // adds the members, and CreateTypeWithAccessInfo binds the result to the unmanaged
            // struct named in the type argument.
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.ReliableReaderActivityChangedStatusUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::ReliableReaderActivityChangedStatus").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Plugin for CompressionIdMask, described as an alias rather than a struct.
    /// </summary>
    internal class CompressionIdMaskPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.CompressionIdMask, global::DDSMonitoring.Implementation.CompressionIdMaskUnmanaged> {
        internal CompressionIdMaskPlugin() : base("global::DDSMonitoring.CompressionIdMask", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The alias is named "CompressionIdMask" without a module prefix and is based on the
            // uint primitive, so its values travel as 32-bit unsigned integers.
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.CompressionIdMaskUnmanaged>(dynamicFactory, "CompressionIdMask", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Native mirror of CompressionSettings_t: three plain value fields declared in the same order
    /// and widths as members 0, 1 and 2 of the dynamic type built below; keep both in step when
    /// changing either.
    /// </summary>
    public struct CompressionSettings_tUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.CompressionSettings_t> {
        /// <summary>
        /// Held as a raw uint; the dynamic member uses the CompressionIdMask alias, which is itself
        /// built over uint.
        /// </summary>
        private uint compression_ids;
        private uint writer_compression_level;
        /// <summary>
        /// Signed int, unlike the uint level above, matching the int primitive chosen for member 2.
        /// </summary>
        private int writer_compression_threshold;
        /// <summary>
        /// Nothing to release: every field is a plain value with no sequence or nested struct, so
        /// optionalsOnly makes no difference.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }
        /// <summary>
        /// Copies all three native fields into the sample every time; keysOnly has no effect
        /// because nothing is a key.
        /// </summary>
        public void FromNative(global::DDSMonitoring.CompressionSettings_t sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            sample.compression_ids = compression_ids;
            sample.writer_compression_level = writer_compression_level;
            sample.writer_compression_threshold = writer_compression_threshold;
        }
        /// <summary>
        /// Sets all three fields to 0 regardless of the allocation flags, since no field owns
        /// memory.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // omitting pointer allocations since there are no pointer fields.
            compression_ids = 0;
            writer_compression_level = 0;
            writer_compression_threshold = 0;
        }
        /// <summary>
        /// Reverse of FromNative: all three sample fields are copied into the native struct.
        /// </summary>
        public void ToNative(global::DDSMonitoring.CompressionSettings_t sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            compression_ids = sample.compression_ids;
            writer_compression_level = sample.writer_compression_level;
            writer_compression_threshold = sample.writer_compression_threshold;
        }
    }

    internal class CompressionSettings_tPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.CompressionSettings_t, global::DDSMonitoring.Implementation.CompressionSettings_tUnmanaged> {
        internal CompressionSettings_tPlugin() : base("global::DDSMonitoring.CompressionSettings_t", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("compression_ids", global::DDSMonitoring.CompressionIdMaskSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("writer_compression_level", dynamicFactory.GetPrimitiveType<uint>(), 1, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("writer_compression_threshold", dynamicFactory.GetPrimitiveType<int>(), 2, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.CompressionSettings_tUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::CompressionSettings_t").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Plugin for SampleStateKind, an alias over uint built the same way as CompressionIdMask; the
    /// Kind and Mask plugins that follow share this pattern.
    /// </summary>
    internal class SampleStateKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.SampleStateKind, global::DDSMonitoring.Implementation.SampleStateKindUnmanaged> {
        internal SampleStateKindPlugin() : base("global::DDSMonitoring.SampleStateKind", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Alias named "SampleStateKind" over uint; the trailing false is passed as in every
            // other alias here.
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.SampleStateKindUnmanaged>(dynamicFactory, "SampleStateKind", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Plugin for SampleStateMask, a separate uint alias from SampleStateKind even though both
    /// share the same base type.
    /// </summary>
    internal class SampleStateMaskPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.SampleStateMask, global::DDSMonitoring.Implementation.SampleStateMaskUnmanaged> {
        internal SampleStateMaskPlugin() : base("global::DDSMonitoring.SampleStateMask", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.SampleStateMaskUnmanaged>(dynamicFactory, "SampleStateMask", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Plugin for ViewStateKind, a uint alias.
    /// </summary>
    internal class ViewStateKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ViewStateKind, global::DDSMonitoring.Implementation.ViewStateKindUnmanaged> {
        internal ViewStateKindPlugin() : base("global::DDSMonitoring.ViewStateKind", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.ViewStateKindUnmanaged>(dynamicFactory, "ViewStateKind", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Plugin for ViewStateMask, a uint alias kept apart from ViewStateKind.
    /// </summary>
    internal class ViewStateMaskPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ViewStateMask, global::DDSMonitoring.Implementation.ViewStateMaskUnmanaged> {
        internal ViewStateMaskPlugin() : base("global::DDSMonitoring.ViewStateMask", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.ViewStateMaskUnmanaged>(dynamicFactory, "ViewStateMask", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Plugin for InstanceStateKind, a uint alias.
    /// </summary>
    internal class InstanceStateKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.InstanceStateKind, global::DDSMonitoring.Implementation.InstanceStateKindUnmanaged> {
        internal InstanceStateKindPlugin() : base("global::DDSMonitoring.InstanceStateKind", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.InstanceStateKindUnmanaged>(dynamicFactory, "InstanceStateKind", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Plugin for InstanceStateMask, the last of the uint aliases here.
    /// </summary>
    internal class InstanceStateMaskPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.InstanceStateMask, global::DDSMonitoring.Implementation.InstanceStateMaskUnmanaged> {
        internal InstanceStateMaskPlugin() : base("global::DDSMonitoring.InstanceStateMask", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<global::DDSMonitoring.Implementation.InstanceStateMaskUnmanaged>(dynamicFactory, "InstanceStateMask", dynamicFactory.GetPrimitiveType<uint>(), false);
        }
    }

    /// <summary>
    /// Native mirror of UserDataQosPolicy holding one byte sequence; TopicDataQosPolicyUnmanaged
    /// and GroupDataQosPolicyUnmanaged below have the same shape and behaviour.
    /// </summary>
    public struct UserDataQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.UserDataQosPolicy> {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
        /// <summary>
        /// Unlike the nested-struct types later on, there is no early return here: optionalsOnly is
        /// passed straight to the sequence, which decides what to release.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            this.value.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Copies the native bytes into sample.value; the explicit cast means sample.value must be
        /// usable as a Sequence&lt;byte&gt; at run time.
        /// </summary>
        public void FromNative(global::DDSMonitoring.UserDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.FromNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // Both size arguments are 256, the same bound given to the byte sequence in
            // CreateDynamicType; allocateMemory is forwarded, while allocatePointers is not used.
            this.value.Initialize<byte>(256, 256, allocateMemory);
        }
        /// <summary>
        /// Copies sample.value into the native sequence through the same Sequence&lt;byte&gt; cast
        /// as FromNative.
        /// </summary>
        public void ToNative(global::DDSMonitoring.UserDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.ToNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
    }

    /// <summary>
    /// Plugin for UserDataQosPolicy; its description has a single bounded byte-sequence member.
    /// </summary>
    internal class UserDataQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.UserDataQosPolicy, global::DDSMonitoring.Implementation.UserDataQosPolicyUnmanaged> {
        internal UserDataQosPolicyPlugin() : base("global::DDSMonitoring.UserDataQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member "value" at index 0 is a byte sequence with bound 256, built through the
            // support factory so it carries access information like the struct.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("value", supportFactory.CreateSequenceWithAccessInfo(dynamicFactory, dynamicFactory.GetPrimitiveType<byte>(), 256), 0, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.UserDataQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::UserDataQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Same layout as UserDataQosPolicyUnmanaged: one byte sequence for TopicDataQosPolicy.
    /// </summary>
    public struct TopicDataQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.TopicDataQosPolicy> {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
        /// <summary>
        /// optionalsOnly goes straight to the sequence, with no early return.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            this.value.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Copies native bytes into sample.value; the sample's value must be castable to
        /// Sequence&lt;byte&gt;.
        /// </summary>
        public void FromNative(global::DDSMonitoring.TopicDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.FromNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
        /// <summary>
        /// Sizes 256 and 256 match the bound of 256 declared in TopicDataQosPolicyPlugin.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.value.Initialize<byte>(256, 256, allocateMemory);
        }
        /// <summary>
        /// Reads sample.value through the same cast into the native sequence.
        /// </summary>
        public void ToNative(global::DDSMonitoring.TopicDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.ToNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
    }

    /// <summary>
    /// Plugin for TopicDataQosPolicy, identical in shape to the UserDataQosPolicy plugin apart from
    /// its names.
    /// </summary>
    internal class TopicDataQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.TopicDataQosPolicy, global::DDSMonitoring.Implementation.TopicDataQosPolicyUnmanaged> {
        internal TopicDataQosPolicyPlugin() : base("global::DDSMonitoring.TopicDataQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Single byte-sequence member "value" at index 0 with bound 256.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("value", supportFactory.CreateSequenceWithAccessInfo(dynamicFactory, dynamicFactory.GetPrimitiveType<byte>(), 256), 0, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.TopicDataQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::TopicDataQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Same layout again: one byte sequence for GroupDataQosPolicy.
    /// </summary>
    public struct GroupDataQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.GroupDataQosPolicy> {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
        /// <summary>
        /// optionalsOnly is passed to the sequence unchanged.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            this.value.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Copies native bytes into sample.value via the Sequence&lt;byte&gt; cast.
        /// </summary>
        public void FromNative(global::DDSMonitoring.GroupDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.FromNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
        /// <summary>
        /// Sizes 256 and 256 match the bound declared in GroupDataQosPolicyPlugin.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.value.Initialize<byte>(256, 256, allocateMemory);
        }
        /// <summary>
        /// Copies sample.value into the native sequence.
        /// </summary>
        public void ToNative(global::DDSMonitoring.GroupDataQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.ToNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.value);
        }
    }

    /// <summary>
    /// Plugin for GroupDataQosPolicy, the third byte-sequence policy built the same way.
    /// </summary>
    internal class GroupDataQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.GroupDataQosPolicy, global::DDSMonitoring.Implementation.GroupDataQosPolicyUnmanaged> {
        internal GroupDataQosPolicyPlugin() : base("global::DDSMonitoring.GroupDataQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Single byte-sequence member "value" at index 0 with bound 256.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("value", supportFactory.CreateSequenceWithAccessInfo(dynamicFactory, dynamicFactory.GetPrimitiveType<byte>(), 256), 0, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.GroupDataQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::GroupDataQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Plugin for TransportPriorityQosPolicy, whose description has one int member.
    /// </summary>
    internal class TransportPriorityQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.TransportPriorityQosPolicy, global::DDSMonitoring.Implementation.TransportPriorityQosPolicyUnmanaged> {
        internal TransportPriorityQosPolicyPlugin() : base("global::DDSMonitoring.TransportPriorityQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member "value" at index 0 is a plain int primitive, with no sequence bound or nested
            // type.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("value", dynamicFactory.GetPrimitiveType<int>(), 0, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.TransportPriorityQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::TransportPriorityQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Native mirror of LifespanQosPolicy wrapping one nested Duration_tUnmanaged; every method
    /// delegates to it.
    /// </summary>
    public struct LifespanQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.LifespanQosPolicy> {
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged duration;
        public void Destroy(bool optionalsOnly) {
            // An optionals-only pass stops here without touching the nested duration, so it is
            // released only by a full Destroy.
            if (optionalsOnly) {
                return;
            }
            // Reached only when optionalsOnly is false, so the nested duration always receives
            // false.
            this.duration.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Writes the native duration into the sample's own duration member rather than replacing
        /// it.
        /// </summary>
        public void FromNative(global::DDSMonitoring.LifespanQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.duration.FromNative(sample.duration);
        }
        /// <summary>
        /// Forwards both allocation flags to the nested struct; the sequence fields elsewhere only
        /// take allocateMemory.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.duration.Initialize(allocatePointers, allocateMemory);
        }
        /// <summary>
        /// Fills the nested native duration from sample.duration.
        /// </summary>
        public void ToNative(global::DDSMonitoring.LifespanQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.duration.ToNative(sample.duration);
        }
    }

    /// <summary>
    /// Plugin for LifespanQosPolicy; its only member is the Duration_t type.
    /// </summary>
    internal class LifespanQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.LifespanQosPolicy, global::DDSMonitoring.Implementation.LifespanQosPolicyUnmanaged> {
        internal LifespanQosPolicyPlugin() : base("global::DDSMonitoring.LifespanQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The nested type comes from the Duration_tSupport singleton using the same isPublic
            // flag as the enclosing struct.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("duration", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.LifespanQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::LifespanQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Native mirror of DataRepresentationQosPolicy: a sequence carried natively as short values
    /// plus a nested CompressionSettings_tUnmanaged.
    /// </summary>
    public struct DataRepresentationQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.DataRepresentationQosPolicy> {
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
        private global::DDSMonitoring.Implementation.CompressionSettings_tUnmanaged compression_settings;
        public void Destroy(bool optionalsOnly) {
            // Optionals-only destruction returns at once, so neither member is touched on that
            // pass.
            if (optionalsOnly) {
                return;
            }
            // Both calls receive false here. The compression settings Destroy shown above is
            // empty, so only the sequence actually releases anything.
            this.value.Destroy(optionalsOnly);
            this.compression_settings.Destroy(optionalsOnly);
        }
        /// <summary>
        /// Sequence elements are read and written as short on the native side, then the nested
        /// compression settings are copied into sample.compression_settings.
        /// </summary>
        public void FromNative(global::DDSMonitoring.DataRepresentationQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.FromNative<short>((global::Renlarex.Types.Sequence<short>)sample.value);
            this.compression_settings.FromNative(sample.compression_settings);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // Sizes 4 and 4 match the bound of 4 in the dynamic type; the nested Initialize then
            // sets its three fields to 0.
            this.value.Initialize<short>(4, 4, allocateMemory);
            this.compression_settings.Initialize(allocatePointers, allocateMemory);
        }
        /// <summary>
        /// Same order as FromNative: the short sequence first, then the nested compression
        /// settings.
        /// </summary>
        public void ToNative(global::DDSMonitoring.DataRepresentationQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.value.ToNative<short>((global::Renlarex.Types.Sequence<short>)sample.value);
            this.compression_settings.ToNative(sample.compression_settings);
        }
    }

    /// <summary>
    /// Plugin for DataRepresentationQosPolicy.
    /// </summary>
    internal class DataRepresentationQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.DataRepresentationQosPolicy, global::DDSMonitoring.Implementation.DataRepresentationQosPolicyUnmanaged> {
        internal DataRepresentationQosPolicyPlugin() : base("global::DDSMonitoring.DataRepresentationQosPolicy", false, CreateDynamicType(false)) {
        }
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory dynamicFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory supportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // "value" is a sequence of DataRepresentationId_t with bound 4, while the unmanaged
            // struct moves its elements as short; "compression_settings" at index 1 comes from
            // CompressionSettings_tSupport.
            global::Renlarex.Types.Dynamic.StructMember[] structMembers = new Renlarex.Types.Dynamic.StructMember[]{
                new global::Renlarex.Types.Dynamic.StructMember("value", supportFactory.CreateSequenceWithAccessInfo(dynamicFactory, global::DDSMonitoring.DataRepresentationId_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4), 0, false, false, false), 
                new global::Renlarex.Types.Dynamic.StructMember("compression_settings", global::DDSMonitoring.CompressionSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)};
            return supportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.DataRepresentationQosPolicyUnmanaged>(dynamicFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::DataRepresentationQosPolicy").AddMembers(structMembers));
        }
    }

    /// <summary>
    /// Native mirror of AvailabilityQosPolicy: a boolean stored as one byte, two nested durations,
    /// and a sequence of EndpointGroup_t structs.
    /// </summary>
    public struct AvailabilityQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.AvailabilityQosPolicy> {
        /// <summary>
        /// Native form of a bool: 0 means false and any other value means true when read back.
        /// </summary>
        private byte enable_required_subscriptions;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged max_data_availability_waiting_time;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged max_endpoint_availability_waiting_time;
        /// <summary>
        /// Sequence of nested structs; every call on it names both the managed EndpointGroup_t and
        /// its unmanaged mirror.
        /// </summary>
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq required_matched_endpoint_groups;
        public void Destroy(bool optionalsOnly) {
            // Optionals-only destruction frees nothing here.
            if (optionalsOnly) {
                return;
            }
            // enable_required_subscriptions needs no release as a plain byte; the two durations
            // and the sequence are released in declaration order.
            this.max_data_availability_waiting_time.Destroy(optionalsOnly);
            this.max_endpoint_availability_waiting_time.Destroy(optionalsOnly);
            // Names both element types, the managed EndpointGroup_t and the unmanaged
            // EndpointGroup_tUnmanaged, when releasing the sequence.
            this.required_matched_endpoint_groups.Destroy<global::DDSMonitoring.EndpointGroup_t, global::DDSMonitoring.Implementation.EndpointGroup_tUnmanaged>(optionalsOnly);
        }
        /// <summary>
        /// Convert.ToBoolean on a byte gives true for any non-zero value. For example, a native 2
        /// becomes true, and a later ToNative writes it back as 1.
        /// </summary>
        public void FromNative(global::DDSMonitoring.AvailabilityQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            sample.enable_required_subscriptions = System.Convert.ToBoolean(this.enable_required_subscriptions);
            this.max_data_availability_waiting_time.FromNative(sample.max_data_availability_waiting_time);
            this.max_endpoint_availability_waiting_time.FromNative(sample.max_endpoint_availability_waiting_time);
            this.required_matched_endpoint_groups.FromNative<global::DDSMonitoring.EndpointGroup_t, global::DDSMonitoring.Implementation.EndpointGroup_tUnmanaged>(sample.required_matched_endpoint_groups);
        }
        /// <summary>
        /// Sets the flag byte to 0 (false) and delegates to both durations with the two flags; the
        /// sequence gets sizes 256 and 256 and only allocateMemory.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.enable_required_subscriptions = 0;
            this.max_data_availability_waiting_time.Initialize(allocatePointers, allocateMemory);
            this.max_endpoint_availability_waiting_time.Initialize(allocatePointers, allocateMemory);
            this.required_matched_endpoint_groups.Initialize<global::DDSMonitoring.EndpointGroup_t, global::DDSMonitoring.Implementation.EndpointGroup_tUnmanaged>(256, 256, allocateMemory);
        }
        /// <summary>
        /// Convert.ToByte on the bool stores exactly 1 for true and 0 for false before the nested
        /// members are filled.
        /// </summary>
        public void ToNative(global::DDSMonitoring.AvailabilityQosPolicy sample, bool keysOnly = false) {
            // omitting keysOnly since there are no key fields.
            this.enable_required_subscriptions = System.Convert.ToByte(sample.enable_required_subscriptions);
            this.max_data_availability_waiting_time.ToNative(sample.max_data_availability_waiting_time);
            this.max_endpoint_availability_waiting_time.ToNative(sample.max_endpoint_availability_waiting_time);
            // ToNative casts the sample's sequence to IList<EndpointGroup_t>, whereas FromNative
            // passes the same member without a cast.
            this.required_matched_endpoint_groups.ToNative<global::DDSMonitoring.EndpointGroup_t, global::DDSMonitoring.Implementation.EndpointGroup_tUnmanaged>((System.Collections.Generic.IList<global::DDSMonitoring.EndpointGroup_t>)sample.required_matched_endpoint_groups);
        }
    }
}
