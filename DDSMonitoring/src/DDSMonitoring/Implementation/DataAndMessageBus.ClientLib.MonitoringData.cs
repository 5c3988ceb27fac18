/*
 * Converts a set of DDS monitoring status types between their managed sample objects and
 * fixed-layout native structs, and builds the dynamic type description each one is registered
 * under. Each ...Unmanaged struct implements the native topic-type contract: Initialize resets its
 * fields, ToNative copies a managed sample in, FromNative copies the stored values back out to a
 * sample, and Destroy is where nested native members are released. Each ...Plugin class builds its
 * DynamicType in its constructor through CreateDynamicType(false) and passes it to an
 * interpreted-struct or enum plugin base class. Struct descriptions take nested member types (kind
 * enums, instance handles, policy ids) from the matching Support singletons with the same isPublic
 * flag, so a whole type tree comes from one factory variant.
 */
using DDSMonitoring.Implementation;

namespace DDSMonitoring.Implementation
{

    /// <summary>
    /// Native counterpart of StatusMask, holding one 64-bit value. It has no nested members, so
    /// Destroy has nothing to do. Because this is a struct, its mutating methods only keep their
    /// effect when called on a stored variable or by reference, not on a temporary copy; the same
    /// holds for every ...Unmanaged struct in this namespace.
    /// </summary>
    public struct StatusMaskUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<StatusMask>
    {

        /// <summary>
        /// Same width as the ulong primitive that StatusMaskPlugin.CreateDynamicType aliases, so
        /// the stored field and the described type agree.
        /// </summary>
        private ulong Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Writes the stored value into the managed sample. keysOnly is not consulted, because the
        /// single value is copied in every case.
        /// </summary>
        public void FromNative(StatusMask sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        /// <summary>
        /// The allocation flags have no effect here: a plain ulong needs no pointer or memory
        /// setup, so zero is the whole initial state.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0ul;
        }

        /// <summary>
        /// Reverse of FromNative: the managed value is copied into this struct, overwriting
        /// whatever Initialize or an earlier call left there.
        /// </summary>
        public void ToNative(StatusMask sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// Registers StatusMask under its managed type name with the plugin base, using the non-public
    /// description returned by CreateDynamicType(false).
    /// </summary>
    internal class StatusMaskPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<StatusMask, StatusMaskUnmanaged>
    {

        internal  StatusMaskPlugin() :
                base("global::DDSMonitoring.StatusMask", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// isPublic chooses the type factory variant through GetTypeFactory. The constructor passes
        /// false, and the default of true applies to callers that ask for the public description.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);


// Describes StatusMask as an alias over the ulong primitive rather than as a struct, bound to the
// StatusMaskUnmanaged layout. Unlike the struct names below, the alias name given here has no
// DDSMonitoring:: scope.
return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<StatusMaskUnmanaged>(typeFactory, "StatusMask", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<ulong>(), false);
        }
    }

    /// <summary>
    /// Native layout of InconsistentTopicStatus: two int counters, declared in the same order as
    /// the members numbered 0 and 1 in InconsistentTopicStatusPlugin.CreateDynamicType.
    /// </summary>
    public struct InconsistentTopicStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<InconsistentTopicStatus>
    {

        private int total_count;

        private int total_count_change;

        /// <summary>
        /// Both fields are plain ints, so optionalsOnly changes nothing and there is nothing to
        /// release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies both counters to the sample. keysOnly does not narrow the copy, because the type
        /// has no key fields to pick out.
        /// </summary>
        public void FromNative(InconsistentTopicStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
        }

        /// <summary>
        /// Resets both counters to 0 whatever the allocation flags say, since ints need no
        /// allocation.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
        }

        /// <summary>
        /// Copies both counters from the sample, replacing the values held in this struct.
        /// </summary>
        public void ToNative(InconsistentTopicStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
        }
    }

    /// <summary>
    /// Registers InconsistentTopicStatus under its managed name with the interpreted plugin base,
    /// which pairs the managed class with InconsistentTopicStatusUnmanaged.
    /// </summary>
    internal class InconsistentTopicStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<InconsistentTopicStatus, InconsistentTopicStatusUnmanaged>
    {

        internal  InconsistentTopicStatusPlugin() :
                base("global::DDSMonitoring.InconsistentTopicStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               // Same factory choice as every other CreateDynamicType here: isPublic false selects
               // the non-public factory used by the plugin constructor.
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               // The type-support factory is fetched separately because it finishes the type, and
               // its CreateTypeWithAccessInfo call takes the unmanaged struct as a type argument.
               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Member names, types and numbers 0 and 1 follow the field order of
               // InconsistentTopicStatusUnmanaged. A field added to or reordered in the struct
               // should be matched here.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false)
               };

            // Appendable extensibility, as defined by DDS-XTypes, allows members to be added at
            // the end in a later type version. The scoped name
            // DDSMonitoring::InconsistentTopicStatus is the name the described struct carries.
            return factory0.CreateTypeWithAccessInfo<InconsistentTopicStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::InconsistentTopicStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Enum plugin for SampleLostStatusKind. Unlike the struct plugins, it passes only the dynamic
    /// type to its base, with no managed type name.
    /// </summary>
    internal class SampleLostStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {

        public SampleLostStatusKindPlugin() :
                base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Internal and static, so the enum description can be built without a plugin instance; the
        /// constructor asks for the non-public variant.
        /// </summary>
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Every member gets an explicit ordinal, from NOT_LOST as 0 to LOST_BY_SAMPLES_LIMIT
            // as 16, so a stored reason maps to a name by number, not by list position.
            // SampleLostStatusUnmanaged.Initialize resets last_reason to NOT_LOST, the member
            // given 0 here. Appendable extensibility allows more reasons to be added after the
            // last one.
            return typeFactory.BuildEnum().WithName("DDSMonitoring::SampleLostStatusKind")
                      .AddMember(new Renlarex.Types.Dynamic.EnumMember("NOT_LOST", 0)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_WRITER", 1)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_INSTANCES_LIMIT", 2)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_REMOTE_WRITERS_PER_INSTANCE_LIMIT", 3)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_INCOMPLETE_COHERENT_SET", 4)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_LARGE_COHERENT_SET", 5)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT", 6)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_VIRTUAL_WRITERS_LIMIT", 7)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_REMOTE_WRITERS_PER_SAMPLE_LIMIT", 8)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_AVAILABILITY_WAITING_TIME", 9)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT", 10)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_OUT_OF_MEMORY", 11)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_UNKNOWN_INSTANCE", 12)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_DESERIALIZATION_FAILURE", 13)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_DECODE_FAILURE", 14)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_SAMPLES_PER_INSTANCE_LIMIT", 15)).AddMember(new Renlarex.Types.Dynamic.EnumMember("LOST_BY_SAMPLES_LIMIT", 16)).WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).Create();
        }
    }

    /// <summary>
    /// Same two counters as the plain status structs, plus last_reason, which matches member 2 of
    /// the description built by SampleLostStatusPlugin.
    /// </summary>
    public struct SampleLostStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<SampleLostStatus>
    {

        private int total_count;

        private int total_count_change;

        /// <summary>
        /// Held as the managed enum type, so ToNative and FromNative assign it directly with no
        /// conversion.
        /// </summary>
        private DDSMonitoring.SampleLostStatusKind last_reason;

        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies all three fields. keysOnly has no effect, because none of the fields acts as a
        /// key.
        /// </summary>
        public void FromNative(SampleLostStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.last_reason = this.last_reason;
        }

        /// <summary>
        /// The reason is reset to NOT_LOST rather than left at its default, so a freshly
        /// initialized struct reads as "no loss" with zero counts.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
            this.last_reason = DDSMonitoring.SampleLostStatusKind.NOT_LOST;
        }

        /// <summary>
        /// Copies the counters and the reason from the sample, overwriting the stored values.
        /// </summary>
        public void ToNative(SampleLostStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_reason = sample.last_reason;
        }
    }

    /// <summary>
    /// Registers SampleLostStatus with the interpreted plugin base, using the non-public
    /// description.
    /// </summary>
    internal class SampleLostStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<SampleLostStatus, SampleLostStatusUnmanaged>
    {

        internal  SampleLostStatusPlugin() :
                base("global::DDSMonitoring.SampleLostStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // The third member takes its type from SampleLostStatusKindSupport rather than from
               // a primitive, so the enum description built by SampleLostStatusKindPlugin is
               // embedded here.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_reason", SampleLostStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
               };

            // Bound to SampleLostStatusUnmanaged and marked Appendable, like the other status
            // structs.
            return factory0.CreateTypeWithAccessInfo<SampleLostStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::SampleLostStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Enum plugin for SampleRejectedStatusKind, built the same way as the lost-sample enum plugin.
    /// </summary>
    internal class SampleRejectedStatusKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {

        public SampleRejectedStatusKindPlugin() :
                base(CreateDynamicType(false))
        {
        }

        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Explicit ordinals run from NOT_REJECTED as 0 to REJECTED_BY_DECODE_FAILURE as 10.
            // SampleRejectedStatusUnmanaged.Initialize resets to NOT_REJECTED, the member given 0
            // here.
            return typeFactory.BuildEnum().WithName("DDSMonitoring::SampleRejectedStatusKind")
                      .AddMember(new Renlarex.Types.Dynamic.EnumMember("NOT_REJECTED", 0)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_INSTANCES_LIMIT", 1)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_SAMPLES_LIMIT", 2)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_SAMPLES_PER_INSTANCE_LIMIT", 3)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_REMOTE_WRITERS_LIMIT", 4)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_REMOTE_WRITERS_PER_INSTANCE_LIMIT", 5)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT", 6)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_VIRTUAL_WRITERS_LIMIT", 7)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_REMOTE_WRITERS_PER_SAMPLE_LIMIT", 8)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT", 9)).AddMember(new Renlarex.Types.Dynamic.EnumMember("REJECTED_BY_DECODE_FAILURE", 10)).WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).Create();
        }
    }

    /// <summary>
    /// Enum plugin for TransportMulticastQosPolicyKind, with the same constructor pattern as the
    /// other enum plugins.
    /// </summary>
    internal class TransportMulticastQosPolicyKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {

        public TransportMulticastQosPolicyKindPlugin() :
                base(CreateDynamicType(false))
        {
        }

        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            // Two members with explicit ordinals: AUTOMATIC_TRANSPORT_MULTICAST_QOS as 0 and
            // UNICAST_ONLY_TRANSPORT_MULTICAST_QOS as 1.
            return typeFactory.BuildEnum().WithName("DDSMonitoring::TransportMulticastQosPolicyKind")
                      .AddMember(new Renlarex.Types.Dynamic.EnumMember("AUTOMATIC_TRANSPORT_MULTICAST_QOS", 0)).AddMember(new Renlarex.Types.Dynamic.EnumMember("UNICAST_ONLY_TRANSPORT_MULTICAST_QOS", 1)).WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).Create();
        }
    }

    /// <summary>
    /// Counters and a reject reason, plus a nested instance handle. Every lifecycle method forwards
    /// to the handle's own method, so the handle's native state is set up, copied and released
    /// together with this struct.
    /// </summary>
    public struct SampleRejectedStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<SampleRejectedStatus>
    {

        private int total_count;

        private int total_count_change;

        private DDSMonitoring.SampleRejectedStatusKind last_reason;

        /// <summary>
        /// Nested native struct with its own Initialize, ToNative, FromNative and Destroy, all
        /// called from the matching methods below.
        /// </summary>
        private RENLAREXInstanceHandleUnmanaged last_instance_handle;

        /// <summary>
        /// No member of this struct is optional, so a request to free only optionals returns at
        /// once. A full destroy forwards to the handle, the only field with a Destroy of its own.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.last_instance_handle.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Counters and reason are assigned directly. The handle is passed to its own FromNative
        /// with keysOnly false, so the whole handle is copied whatever keysOnly was.
        /// </summary>
        public void FromNative(SampleRejectedStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.last_reason = this.last_reason;
            this.last_instance_handle.FromNative(sample.last_instance_handle, false);
        }

        /// <summary>
        /// The allocation flags are forwarded to the handle, the only member whose setup can use
        /// them. The reason is reset to NOT_REJECTED.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
            this.last_reason = DDSMonitoring.SampleRejectedStatusKind.NOT_REJECTED;
            this.last_instance_handle.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Mirrors FromNative: plain fields are assigned, and the handle converts itself from
        /// sample.last_instance_handle with keysOnly false.
        /// </summary>
        public void ToNative(SampleRejectedStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_reason = sample.last_reason;
            this.last_instance_handle.ToNative(sample.last_instance_handle, false);
        }
    }

    /// <summary>
    /// Registers SampleRejectedStatus with the interpreted plugin base, using the non-public
    /// description.
    /// </summary>
    internal class SampleRejectedStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<SampleRejectedStatus, SampleRejectedStatusUnmanaged>
    {

        internal  SampleRejectedStatusPlugin() :
                base("global::DDSMonitoring.SampleRejectedStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Four members, numbered 0 to 3 in the field order of
               // SampleRejectedStatusUnmanaged. The enum and handle member types come from their
               // Support singletons with the same isPublic flag.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_reason", SampleRejectedStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_instance_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false)
               };

            // Finishes the struct as Appendable under DDSMonitoring::SampleRejectedStatus, bound
            // to the unmanaged layout.
            return factory0.CreateTypeWithAccessInfo<SampleRejectedStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::SampleRejectedStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Same two-counter layout and lifecycle as InconsistentTopicStatusUnmanaged, with no nested
    /// members.
    /// </summary>
    public struct LivelinessLostStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<LivelinessLostStatus>
    {

        private int total_count;

        private int total_count_change;

        /// <summary>
        /// Nothing to release, since both fields are ints.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(LivelinessLostStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
        }

        /// <summary>
        /// Zeroes both counters. The allocation flags are not needed for int fields.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
        }

        public void ToNative(LivelinessLostStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
        }
    }

    /// <summary>
    /// Registers LivelinessLostStatus under its managed name with the non-public description.
    /// </summary>
    internal class LivelinessLostStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<LivelinessLostStatus, LivelinessLostStatusUnmanaged>
    {

        internal  LivelinessLostStatusPlugin() :
                base("global::DDSMonitoring.LivelinessLostStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Two int members numbered 0 and 1, in the same order as the fields of
               // LivelinessLostStatusUnmanaged.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false)
               };

            // Appendable struct named DDSMonitoring::LivelinessLostStatus, bound to
            // LivelinessLostStatusUnmanaged.
            return factory0.CreateTypeWithAccessInfo<LivelinessLostStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::LivelinessLostStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Four int counters followed by a nested publication handle. Its field order matches members 0
    /// to 4 in LivelinessChangedStatusPlugin.CreateDynamicType.
    /// </summary>
    public struct LivelinessChangedStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<LivelinessChangedStatus>
    {

        private int alive_count;

        private int not_alive_count;

        private int alive_count_change;

        private int not_alive_count_change;

        /// <summary>
        /// Nested handle whose lifecycle methods are driven by this struct's Initialize, ToNative,
        /// FromNative and Destroy.
        /// </summary>
        private RENLAREXInstanceHandleUnmanaged last_publication_handle;

        /// <summary>
        /// Returns early on an optionals-only destroy, because no member is optional. Otherwise it
        /// forwards to the handle, the only member with a Destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.last_publication_handle.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies the four counters directly, then lets the handle copy itself into
        /// sample.last_publication_handle with keysOnly false.
        /// </summary>
        public void FromNative(LivelinessChangedStatus sample, bool keysOnly = false)
        {
            sample.alive_count = this.alive_count;
            sample.not_alive_count = this.not_alive_count;
            sample.alive_count_change = this.alive_count_change;
            sample.not_alive_count_change = this.not_alive_count_change;
            this.last_publication_handle.FromNative(sample.last_publication_handle, false);
        }

        /// <summary>
        /// Zeroes all four counters and forwards both allocation flags to the handle.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.alive_count = 0;
            this.not_alive_count = 0;
            this.alive_count_change = 0;
            this.not_alive_count_change = 0;
            this.last_publication_handle.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies the four counters from the sample, then converts the publication handle through
        /// its own ToNative.
        /// </summary>
        public void ToNative(LivelinessChangedStatus sample, bool keysOnly = false)
        {
            this.alive_count = sample.alive_count;
            this.not_alive_count = sample.not_alive_count;
            this.alive_count_change = sample.alive_count_change;
            this.not_alive_count_change = sample.not_alive_count_change;
            this.last_publication_handle.ToNative(sample.last_publication_handle, false);
        }
    }

    /// <summary>
    /// Registers LivelinessChangedStatus with the interpreted plugin base, using the non-public
    /// description.
    /// </summary>
    internal class LivelinessChangedStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<LivelinessChangedStatus, LivelinessChangedStatusUnmanaged>
    {

        internal  LivelinessChangedStatusPlugin() :
                base("global::DDSMonitoring.LivelinessChangedStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Five members numbered 0 to 4. The handle's type comes from
               // InstanceHandle_tSupport with the same isPublic flag as the int primitives'
               // factory.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("alive_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("not_alive_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("alive_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 2, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("not_alive_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 3, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_publication_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false)
               };

            // Appendable struct named DDSMonitoring::LivelinessChangedStatus, bound to
            // LivelinessChangedStatusUnmanaged.
            return factory0.CreateTypeWithAccessInfo<LivelinessChangedStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::LivelinessChangedStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Two counters and an instance handle. The layout and every method body match
    /// RequestedDeadlineMissedStatusUnmanaged, so a change to one usually belongs in both.
    /// </summary>
    public struct OfferedDeadlineMissedStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<OfferedDeadlineMissedStatus>
    {

        private int total_count;

        private int total_count_change;

        private RENLAREXInstanceHandleUnmanaged last_instance_handle;

        /// <summary>
        /// Skips the handle on an optionals-only destroy, because the handle is not optional. A
        /// full destroy releases it through its own Destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.last_instance_handle.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Counters are assigned directly. The handle copies itself out with keysOnly false, so the
        /// full handle is written.
        /// </summary>
        public void FromNative(OfferedDeadlineMissedStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            this.last_instance_handle.FromNative(sample.last_instance_handle, false);
        }

        /// <summary>
        /// Zeroes both counters and passes the allocation flags on to the handle.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
            this.last_instance_handle.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies the counters from the sample and converts the handle with keysOnly false.
        /// </summary>
        public void ToNative(OfferedDeadlineMissedStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_instance_handle.ToNative(sample.last_instance_handle, false);
        }
    }

    /// <summary>
    /// Registers OfferedDeadlineMissedStatus under its managed name with the non-public
    /// description.
    /// </summary>
    internal class OfferedDeadlineMissedStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<OfferedDeadlineMissedStatus, OfferedDeadlineMissedStatusUnmanaged>
    {

        internal  OfferedDeadlineMissedStatusPlugin() :
                base("global::DDSMonitoring.OfferedDeadlineMissedStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Three members numbered 0 to 2, in the field order of
               // OfferedDeadlineMissedStatusUnmanaged. The handle type comes from
               // InstanceHandle_tSupport.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_instance_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
               };

            return factory0.CreateTypeWithAccessInfo<OfferedDeadlineMissedStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::OfferedDeadlineMissedStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Same fields and lifecycle as OfferedDeadlineMissedStatusUnmanaged, typed for
    /// RequestedDeadlineMissedStatus.
    /// </summary>
    public struct RequestedDeadlineMissedStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<RequestedDeadlineMissedStatus>
    {

        private int total_count;

        private int total_count_change;

        private RENLAREXInstanceHandleUnmanaged last_instance_handle;

        /// <summary>
        /// Optionals-only destroy returns early. A full destroy forwards to the handle.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.last_instance_handle.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Assigns the counters directly. The handle writes itself into sample.last_instance_handle
        /// with keysOnly false.
        /// </summary>
        public void FromNative(RequestedDeadlineMissedStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            this.last_instance_handle.FromNative(sample.last_instance_handle, false);
        }

        /// <summary>
        /// Zeroes the counters and forwards both allocation flags to the handle.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
            this.last_instance_handle.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copies the counters in and converts the handle through its own ToNative.
        /// </summary>
        public void ToNative(RequestedDeadlineMissedStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_instance_handle.ToNative(sample.last_instance_handle, false);
        }
    }

    /// <summary>
    /// Registers RequestedDeadlineMissedStatus with the interpreted plugin base, using the
    /// non-public description.
    /// </summary>
    internal class RequestedDeadlineMissedStatusPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<RequestedDeadlineMissedStatus, RequestedDeadlineMissedStatusUnmanaged>
    {

        internal  RequestedDeadlineMissedStatusPlugin() :
                base("global::DDSMonitoring.RequestedDeadlineMissedStatus", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // Three members numbered 0 to 2, matching the unmanaged field order. The handle
               // type comes from InstanceHandle_tSupport with the same isPublic flag.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("total_count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("total_count_change", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("last_instance_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
               };

            return factory0.CreateTypeWithAccessInfo<RequestedDeadlineMissedStatusUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::RequestedDeadlineMissedStatus").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Element layout for the policies sequence in OfferedIncompatibleQosStatusUnmanaged. It has no
    /// nested members, so Destroy is empty.
    /// </summary>
    public struct QosPolicyCountUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<QosPolicyCount>
    {

        /// <summary>
        /// Stored as an int. In the description, however, this member's type comes from
        /// QosPolicyId_tSupport, not from the int primitive.
        /// </summary>
        private int policy_id;

        private int count;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(QosPolicyCount sample, bool keysOnly = false)
        {
            sample.policy_id = this.policy_id;
            sample.count = this.count;
        }

        /// <summary>
        /// Resets both fields to 0. The allocation flags have no effect on int fields.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.policy_id = 0;
            this.count = 0;
        }

        public void ToNative(QosPolicyCount sample, bool keysOnly = false)
        {
            this.policy_id = sample.policy_id;
            this.count = sample.count;
        }
    }

    /// <summary>
    /// Registers QosPolicyCount under its managed name with the non-public description.
    /// </summary>
    internal class QosPolicyCountPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<QosPolicyCount, QosPolicyCountUnmanaged>
    {

        internal  QosPolicyCountPlugin() :
                base("global::DDSMonitoring.QosPolicyCount", false, CreateDynamicType(false))
        {
        }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(
                bool isPublic = true)
        {
               Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

               Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory factory0 =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

               // policy_id is member 0 with its type from QosPolicyId_tSupport, and count is
               // member 1 as an int primitive, in the same order as the unmanaged fields.
               Renlarex.Types.Dynamic.StructMember[] structMember0 =
               new Renlarex.Types.Dynamic.StructMember[] {
                   new Renlarex.Types.Dynamic.StructMember("policy_id", QosPolicyId_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("count", (Renlarex.Types.Dynamic.DynamicType)typeFactory.GetPrimitiveType<int>(), 1, false, false, false)
               };

            // Final extensibility, unlike the Appendable status structs, fixes the member set:
            // under DDS-XTypes, adding a member later would produce an incompatible type.
            return factory0.CreateTypeWithAccessInfo<QosPolicyCountUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Final).WithName("DDSMonitoring::QosPolicyCount").AddMembers(structMember0));
        }
    }

    /// <summary>
    /// Three int fields plus a native sequence of QosPolicyCount elements. The sequence is handled
    /// by generic calls typed with both the managed element type and its QosPolicyCountUnmanaged
    /// layout.
    /// </summary>
    public struct OfferedIncompatibleQosStatusUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<OfferedIncompatibleQosStatus>
    {

        private int total_count;

        private int total_count_change;

        private int last_policy_id;

        /// <summary>
        /// Native sequence. Every lifecycle method below passes it the pair QosPolicyCount and
        /// QosPolicyCountUnmanaged, so element conversion goes through that struct.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq policies;

        /// <summary>
        /// No member is optional, so an optionals-only destroy returns at once. A full destroy
        /// hands the release to the sequence with its element types.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.policies.Destroy<DDSMonitoring.QosPolicyCount, QosPolicyCountUnmanaged>(optionalsOnly);
        }

        /// <summary>
        /// Plain fields are assigned directly. The sequence then writes its contents into
        /// sample.policies using the element type pair.
        /// </summary>
        public void FromNative(OfferedIncompatibleQosStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.last_policy_id = this.last_policy_id;
            this.policies.FromNative<DDSMonitoring.QosPolicyCount, QosPolicyCountUnmanaged>(sample.policies, false);
        }

        /// <summary>
        /// Zeroes the counters and last_policy_id, then sets up the sequence with 64 for both of
        /// its first two arguments and the allocateMemory flag.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.total_count = 0;
            this.total_count_change = 0;
            this.last_policy_id = 0;
            this.policies.Initialize<DDSMonitoring.QosPolicyCount, QosPolicyCountUnmanaged>(64, 64, allocateMemory);
        }

        /// <summary>
        /// sample.policies is cast to IList&lt;QosPolicyCount&gt; before conversion. A runtime type
        /// that does not implement that interface throws InvalidCastException, and a null list
        /// stays null through the cast.
        /// </summary>
        public void ToNative(OfferedIncompatibleQosStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_policy_id = sample.last_policy_id;
            this.policies.ToNative<DDSMonitoring.QosPolicyCount, QosPolicyCountUnmanaged>((System.Collections.Generic.IList<DDSMonitoring.QosPolicyCount>)sample.policies, false);
        }
    }

}
