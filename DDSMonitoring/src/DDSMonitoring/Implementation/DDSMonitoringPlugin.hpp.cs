/*
 * Builds run-time type descriptions for a set of DDS QoS policy types and converts each policy
 * between its managed object and a matching unmanaged struct. Each struct plugin's constructor
 * calls its own static CreateDynamicType with isPublic false, which takes the type factory and
 * type-support factory from the shared service environment and assembles an extensible struct
 * named under "DDSMonitoring::". Member types come from the factory's primitives, the enum plugins
 * declared here, or other types' Support singletons. Each unmanaged struct keeps the native-side
 * fields and copies them to or from the managed sample one by one, delegating nested durations and
 * string sequences to their own unmanaged structs.
 */
using DDSMonitoring.Implementation;
using DDSMonitoring;
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Plugin for AvailabilityQosPolicy; unlike most plugins here, its dynamic type mixes a
    /// primitive, two nested Duration_t members and a bounded sequence of EndpointGroup_t.
    /// </summary>
    internal class AvailabilityQosPolicyPlugin : InterpretedTypePlugin<AvailabilityQosPolicy, AvailabilityQosPolicyUnmanaged>
    {
        /// <summary>
        /// The static builder can run inside the base-constructor call because it needs no instance
        /// state; passing false selects the non-public type factory for this struct and for every
        /// nested type it asks for.
        /// </summary>
        internal AvailabilityQosPolicyPlugin() : base(
            "global::DDSMonitoring.AvailabilityQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The new modifier hides a static member of the same name inherited from the base class,
        /// so a call through this class reaches this builder; outside callers get the public
        /// factory by default, while the constructor asks for the non-public one.
        /// </summary>
        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The same isPublic flag chooses this factory and is passed on to each nested
            // GetDynamicTypeInternal call, so the outer struct and its nested member types are
            // built with the same flag.
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member indices run 0 to 3 in declaration order, and the three trailing flags are
            // false for every member; the last member is a sequence of EndpointGroup_t capped at
            // 256 elements.
            var members = new[] { 
			new StructMember("enable_required_subscriptions", typeFactory.GetPrimitiveType<System.Boolean>(), 0, false, false, false),
			new StructMember("max_data_availability_waiting_time", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
			new StructMember("max_endpoint_availability_waiting_time", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
			new StructMember("required_matched_endpoint_groups", typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory, EndpointGroup_tSupport.Instance.GetDynamicTypeInternal(isPublic), 256), 3, false, false, false)
			 };
           
            // The builder chain sets extensibility and the qualified name before adding the
            // members, and the access-info factory receives AvailabilityQosPolicyUnmanaged as its
            // type argument.
            return typeSupportFactory.CreateTypeWithAccessInfo<AvailabilityQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::AvailabilityQosPolicy").AddMembers(members)) ;
        }
    }
	/// <summary>
	/// Builds the DurabilityQosPolicyKind enumeration; the unmanaged struct stores the C# enum
	/// field as is, with no mapping between names and numbers.
	/// </summary>
	internal class DurabilityQosPolicyKindPlugin  : EnumTypePlugin
    {
        /// <summary>
        /// The base constructor receives the enum type built with the non-public factory.
        /// </summary>
        public DurabilityQosPolicyKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Same hiding pattern as the struct builders, but internal rather than public.
        /// </summary>
        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Ordinals are given explicitly, 0 through 3 in listed order, so reordering the
            // AddMember calls changes no value while changing a number does.
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::DurabilityQosPolicyKind")
                .AddMember(new EnumMember("VOLATILE_DURABILITY_QOS", 0))
                .AddMember(new EnumMember("TRANSIENT_LOCAL_DURABILITY_QOS", 1))
                .AddMember(new EnumMember("TRANSIENT_DURABILITY_QOS", 2))
                .AddMember(new EnumMember("PERSISTENT_DURABILITY_QOS", 3))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
    /// <summary>
    /// Native-side mirror of DurabilityQosPolicy; fields appear in the same order as the dynamic
    /// type members kind, direct_communication, writer_depth, so change both together.
    /// </summary>
    public struct DurabilityQosPolicyUnmanaged : INativeTopicType<DurabilityQosPolicy>
    {
		private DurabilityQosPolicyKind kind;
		/// <summary>
		/// Booleans are kept as a byte on this side; the conversions below turn them into true or
		/// false on the managed side.
		/// </summary>
		private byte direct_communication;
		private System.Int32 writer_depth;

        /// <summary>
        /// Holds only an enum, a byte and an int, so there is nothing to release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies this struct's values into the managed sample; keysOnly is ignored and every field
        /// is written.
        /// </summary>
        public void FromNative(DurabilityQosPolicy sample, bool keysOnly = false)
        {
			sample.kind = this.kind;
			// Any nonzero byte reads as true, so a stored 2 becomes true and, after a later
			// ToNative, is written back as 1.
			sample.direct_communication = Convert.ToBoolean(this.direct_communication);
			sample.writer_depth = this.writer_depth;
        }

        /// <summary>
        /// Defaults are the enum's ordinal-0 member, false and 0; neither allocation flag matters
        /// here because no field owns memory.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			kind = DurabilityQosPolicyKind.VOLATILE_DURABILITY_QOS;
			direct_communication = 0;
			writer_depth = 0;
        }

        /// <summary>
        /// Reads the managed sample into this struct, the reverse direction of FromNative, again
        /// ignoring keysOnly.
        /// </summary>
        public void ToNative(DurabilityQosPolicy sample, bool keysOnly = false)
        {
			kind = sample.kind;
			// Convert.ToByte on a bool yields exactly 1 for true and 0 for false.
			direct_communication = Convert.ToByte(sample.direct_communication);
			writer_depth = sample.writer_depth;
        }
    }
    /// <summary>
    /// Plugin for DurabilityQosPolicy, pairing the managed class with DurabilityQosPolicyUnmanaged.
    /// </summary>
    internal class DurabilityQosPolicyPlugin : InterpretedTypePlugin<DurabilityQosPolicy, DurabilityQosPolicyUnmanaged>
    {
        internal DurabilityQosPolicyPlugin() : base(
            "global::DDSMonitoring.DurabilityQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Produces three members: the kind enum from its Support singleton, a Boolean and a 32-bit
        /// integer.
        /// </summary>
        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Indices 0, 1, 2 match the field order of DurabilityQosPolicyUnmanaged.
            var members = new[] { 
			new StructMember("kind", DurabilityQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
			new StructMember("direct_communication", typeFactory.GetPrimitiveType<System.Boolean>(), 1, false, false, false),
			new StructMember("writer_depth", typeFactory.GetPrimitiveType<System.Int32>(), 2, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<DurabilityQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::DurabilityQosPolicy").AddMembers(members)) ;
        }
    }
	/// <summary>
	/// Builds the PresentationQosPolicyAccessScopeKind enumeration with four explicit ordinals, 0
	/// through 3.
	/// </summary>
	internal class PresentationQosPolicyAccessScopeKindPlugin  : EnumTypePlugin
    {
        public PresentationQosPolicyAccessScopeKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Ordinal 0, INSTANCE_PRESENTATION_QOS, is also the value
        /// PresentationQosPolicyUnmanaged.Initialize assigns.
        /// </summary>
        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::PresentationQosPolicyAccessScopeKind")
                .AddMember(new EnumMember("INSTANCE_PRESENTATION_QOS", 0))
                .AddMember(new EnumMember("TOPIC_PRESENTATION_QOS", 1))
                .AddMember(new EnumMember("GROUP_PRESENTATION_QOS", 2))
                .AddMember(new EnumMember("HIGHEST_OFFERED_PRESENTATION_QOS", 3))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
    /// <summary>
    /// Native-side mirror of PresentationQosPolicy: one enum followed by three flags held as bytes,
    /// in the order of the dynamic type's members.
    /// </summary>
    public struct PresentationQosPolicyUnmanaged : INativeTopicType<PresentationQosPolicy>
    {
		private PresentationQosPolicyAccessScopeKind access_scope;
		private byte coherent_access;
		private byte ordered_access;
		private byte drop_incomplete_coherent_set;

        /// <summary>
        /// No field owns memory, so nothing is released whatever optionalsOnly says.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Each byte flag becomes true when nonzero; access_scope is copied without any check that
        /// it names a declared member.
        /// </summary>
        public void FromNative(PresentationQosPolicy sample, bool keysOnly = false)
        {
			sample.access_scope = this.access_scope;
			sample.coherent_access = Convert.ToBoolean(this.coherent_access);
			sample.ordered_access = Convert.ToBoolean(this.ordered_access);
			sample.drop_incomplete_coherent_set = Convert.ToBoolean(this.drop_incomplete_coherent_set);
        }

        /// <summary>
        /// Starts from ordinal 0 for the scope and all three flags cleared.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			access_scope = PresentationQosPolicyAccessScopeKind.INSTANCE_PRESENTATION_QOS;
			coherent_access = 0;
			ordered_access = 0;
			drop_incomplete_coherent_set = 0;
        }

        /// <summary>
        /// Each bool is stored as 1 or 0, so a round trip normalises any nonzero byte to 1.
        /// </summary>
        public void ToNative(PresentationQosPolicy sample, bool keysOnly = false)
        {
			access_scope = sample.access_scope;
			coherent_access = Convert.ToByte(sample.coherent_access);
			ordered_access = Convert.ToByte(sample.ordered_access);
			drop_incomplete_coherent_set = Convert.ToByte(sample.drop_incomplete_coherent_set);
        }
    }
    /// <summary>
    /// Plugin for PresentationQosPolicy with an enum member followed by three Boolean members.
    /// </summary>
    internal class PresentationQosPolicyPlugin : InterpretedTypePlugin<PresentationQosPolicy, PresentationQosPolicyUnmanaged>
    {
        internal PresentationQosPolicyPlugin() : base(
            "global::DDSMonitoring.PresentationQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Member indices 0 to 3 follow the field order of PresentationQosPolicyUnmanaged:
        /// access_scope, coherent_access, ordered_access, drop_incomplete_coherent_set.
        /// </summary>
        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("access_scope", PresentationQosPolicyAccessScopeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
			new StructMember("coherent_access", typeFactory.GetPrimitiveType<System.Boolean>(), 1, false, false, false),
			new StructMember("ordered_access", typeFactory.GetPrimitiveType<System.Boolean>(), 2, false, false, false),
			new StructMember("drop_incomplete_coherent_set", typeFactory.GetPrimitiveType<System.Boolean>(), 3, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<PresentationQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::PresentationQosPolicy").AddMembers(members)) ;
        }
    }
    /// <summary>
    /// Wraps a single nested Duration_tUnmanaged, so each method just forwards to the nested
    /// struct.
    /// </summary>
    public struct DeadlineQosPolicyUnmanaged : INativeTopicType<DeadlineQosPolicy>
    {
		private Duration_tUnmanaged period;

        /// <summary>
        /// With optionalsOnly true it returns at once; otherwise it forwards to the nested
        /// duration, passing optionalsOnly, which is necessarily false at that point.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			period.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Hands the sample's own period object to the nested struct; the sample's period reference
        /// itself is not reassigned here.
        /// </summary>
        public void FromNative(DeadlineQosPolicy sample, bool keysOnly = false)
        {
			period.FromNative(sample.period);
        }

        /// <summary>
        /// Both allocation flags are forwarded unchanged so the nested duration decides what they
        /// mean.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			period.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Converts the sample's period into the nested unmanaged duration.
        /// </summary>
        public void ToNative(DeadlineQosPolicy sample, bool keysOnly = false)
        {
			period.ToNative(sample.period);
        }
    }
    /// <summary>
    /// Plugin for DeadlineQosPolicy; its only member reuses Duration_t's dynamic type built with
    /// the same isPublic flag.
    /// </summary>
    internal class DeadlineQosPolicyPlugin : InterpretedTypePlugin<DeadlineQosPolicy, DeadlineQosPolicyUnmanaged>
    {
        internal DeadlineQosPolicyPlugin() : base(
            "global::DDSMonitoring.DeadlineQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One member at index 0, so the struct is an extensible wrapper around a duration.
        /// </summary>
        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("period", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<DeadlineQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::DeadlineQosPolicy").AddMembers(members)) ;
        }
    }
    /// <summary>
    /// Same single-duration shape as DeadlineQosPolicyUnmanaged, with the field named duration.
    /// </summary>
    public struct LatencyBudgetQosPolicyUnmanaged : INativeTopicType<LatencyBudgetQosPolicy>
    {
		private Duration_tUnmanaged duration;

        /// <summary>
        /// Skips the nested release when only optionals are to be destroyed, since the duration
        /// field is not an optional member.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			duration.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Keys are not treated specially; the whole duration is copied.
        /// </summary>
        public void FromNative(LatencyBudgetQosPolicy sample, bool keysOnly = false)
        {
			duration.FromNative(sample.duration);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			duration.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(LatencyBudgetQosPolicy sample, bool keysOnly = false)
        {
			duration.ToNative(sample.duration);
        }
    }
    /// <summary>
    /// Plugin for LatencyBudgetQosPolicy; structurally identical to the deadline plugin apart from
    /// the member and type names.
    /// </summary>
    internal class LatencyBudgetQosPolicyPlugin : InterpretedTypePlugin<LatencyBudgetQosPolicy, LatencyBudgetQosPolicyUnmanaged>
    {
        internal LatencyBudgetQosPolicyPlugin() : base(
            "global::DDSMonitoring.LatencyBudgetQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("duration", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<LatencyBudgetQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::LatencyBudgetQosPolicy").AddMembers(members)) ;
        }
    }
	/// <summary>
	/// Builds OwnershipQosPolicyKind with two explicit ordinals, 0 and 1.
	/// </summary>
	internal class OwnershipQosPolicyKindPlugin  : EnumTypePlugin
    {
        public OwnershipQosPolicyKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The non-public factory is used when called from the constructor; the default true serves
        /// other callers.
        /// </summary>
        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::OwnershipQosPolicyKind")
                .AddMember(new EnumMember("SHARED_OWNERSHIP_QOS", 0))
                .AddMember(new EnumMember("EXCLUSIVE_OWNERSHIP_QOS", 1))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
    /// <summary>
    /// Holds the ownership kind as the C# enum directly, with no conversion step.
    /// </summary>
    public struct OwnershipQosPolicyUnmanaged : INativeTopicType<OwnershipQosPolicy>
    {
		private OwnershipQosPolicyKind kind;

        /// <summary>
        /// An enum field needs no cleanup.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Straight value copy into the managed sample.
        /// </summary>
        public void FromNative(OwnershipQosPolicy sample, bool keysOnly = false)
        {
			sample.kind = this.kind;
        }

        /// <summary>
        /// Defaults to ordinal 0, SHARED_OWNERSHIP_QOS.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			kind = OwnershipQosPolicyKind.SHARED_OWNERSHIP_QOS;
        }

        /// <summary>
        /// Straight value copy from the managed sample.
        /// </summary>
        public void ToNative(OwnershipQosPolicy sample, bool keysOnly = false)
        {
			kind = sample.kind;
        }
    }
    /// <summary>
    /// Plugin for OwnershipQosPolicy with a single enum member at index 0.
    /// </summary>
    internal class OwnershipQosPolicyPlugin : InterpretedTypePlugin<OwnershipQosPolicy, OwnershipQosPolicyUnmanaged>
    {
        internal OwnershipQosPolicyPlugin() : base(
            "global::DDSMonitoring.OwnershipQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("kind", OwnershipQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<OwnershipQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::OwnershipQosPolicy").AddMembers(members)) ;
        }
    }
    /// <summary>
    /// Native-side mirror of OwnershipStrengthQosPolicy, holding one 32-bit integer.
    /// </summary>
    public struct OwnershipStrengthQosPolicyUnmanaged : INativeTopicType<OwnershipStrengthQosPolicy>
    {
		/// <summary>
		/// Copied unchanged in both directions; any Int32, including negatives, passes through as
		/// is.
		/// </summary>
		private System.Int32 value;

        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Writes the integer into the managed sample whether or not keysOnly is set.
        /// </summary>
        public void FromNative(OwnershipStrengthQosPolicy sample, bool keysOnly = false)
        {
			sample.value = this.value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			value = 0;
        }

        public void ToNative(OwnershipStrengthQosPolicy sample, bool keysOnly = false)
        {
			value = sample.value;
        }
    }
    /// <summary>
    /// Plugin for OwnershipStrengthQosPolicy; its one member is the Int32 primitive named value.
    /// </summary>
    internal class OwnershipStrengthQosPolicyPlugin : InterpretedTypePlugin<OwnershipStrengthQosPolicy, OwnershipStrengthQosPolicyUnmanaged>
    {
        internal OwnershipStrengthQosPolicyPlugin() : base(
            "global::DDSMonitoring.OwnershipStrengthQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("value", typeFactory.GetPrimitiveType<System.Int32>(), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<OwnershipStrengthQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::OwnershipStrengthQosPolicy").AddMembers(members)) ;
        }
    }
	/// <summary>
	/// Builds LivelinessQosPolicyKind with ordinals 0, 1 and 2 in listed order.
	/// </summary>
	internal class LivelinessQosPolicyKindPlugin  : EnumTypePlugin
    {
        public LivelinessQosPolicyKindPlugin() : base(CreateDynamicType(false))
        {
        }

        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::LivelinessQosPolicyKind")
                .AddMember(new EnumMember("AUTOMATIC_LIVELINESS_QOS", 0))
                .AddMember(new EnumMember("MANUAL_BY_PARTICIPANT_LIVELINESS_QOS", 1))
                .AddMember(new EnumMember("MANUAL_BY_TOPIC_LIVELINESS_QOS", 2))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
    /// <summary>
    /// Native-side mirror of LivelinessQosPolicy: an enum, a nested duration and an integer, in
    /// that order, matching member indices 0 to 2 of its dynamic type.
    /// </summary>
    public struct LivelinessQosPolicyUnmanaged : INativeTopicType<LivelinessQosPolicy>
    {
		private LivelinessQosPolicyKind kind;
		/// <summary>
		/// The only field here that needs Initialize and Destroy forwarded to it.
		/// </summary>
		private Duration_tUnmanaged lease_duration;
		private System.Int32 assertions_per_lease_duration;

        /// <summary>
        /// Only lease_duration is released; the enum and integer fields need nothing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			lease_duration.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Fields are converted in declaration order, with the duration handled by its own
        /// unmanaged struct between the two plain copies.
        /// </summary>
        public void FromNative(LivelinessQosPolicy sample, bool keysOnly = false)
        {
			sample.kind = this.kind;
			lease_duration.FromNative(sample.lease_duration);
			sample.assertions_per_lease_duration = this.assertions_per_lease_duration;
        }

        /// <summary>
        /// Sets ordinal 0 for kind, lets the duration initialise itself with the given flags, and
        /// clears the assertion count.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			kind = LivelinessQosPolicyKind.AUTOMATIC_LIVELINESS_QOS;
			lease_duration.Initialize(allocatePointers, allocateMemory);
			assertions_per_lease_duration = 0;
        }

        /// <summary>
        /// Mirror of FromNative: the enum and integer are copied and the duration converts itself
        /// from the sample's lease_duration.
        /// </summary>
        public void ToNative(LivelinessQosPolicy sample, bool keysOnly = false)
        {
			kind = sample.kind;
			lease_duration.ToNative(sample.lease_duration);
			assertions_per_lease_duration = sample.assertions_per_lease_duration;
        }
    }
    /// <summary>
    /// Plugin for LivelinessQosPolicy combining an enum, a nested Duration_t and an Int32.
    /// </summary>
    internal class LivelinessQosPolicyPlugin : InterpretedTypePlugin<LivelinessQosPolicy, LivelinessQosPolicyUnmanaged>
    {
        internal LivelinessQosPolicyPlugin() : base(
            "global::DDSMonitoring.LivelinessQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The kind member takes its type from LivelinessQosPolicyKindSupport, the duration
            // from Duration_tSupport, both with the same isPublic value as the outer struct.
            var members = new[] { 
			new StructMember("kind", LivelinessQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
			new StructMember("lease_duration", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
			new StructMember("assertions_per_lease_duration", typeFactory.GetPrimitiveType<System.Int32>(), 2, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<LivelinessQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::LivelinessQosPolicy").AddMembers(members)) ;
        }
    }
    /// <summary>
    /// Another single-duration wrapper, this time for minimum_separation.
    /// </summary>
    public struct TimeBasedFilterQosPolicyUnmanaged : INativeTopicType<TimeBasedFilterQosPolicy>
    {
		private Duration_tUnmanaged minimum_separation;

        /// <summary>
        /// Returns early for optionalsOnly, otherwise releases the nested duration.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			minimum_separation.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Delegates the whole conversion to the nested duration struct.
        /// </summary>
        public void FromNative(TimeBasedFilterQosPolicy sample, bool keysOnly = false)
        {
			minimum_separation.FromNative(sample.minimum_separation);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			minimum_separation.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(TimeBasedFilterQosPolicy sample, bool keysOnly = false)
        {
			minimum_separation.ToNative(sample.minimum_separation);
        }
    }
    /// <summary>
    /// Plugin for TimeBasedFilterQosPolicy with one Duration_t member at index 0.
    /// </summary>
    internal class TimeBasedFilterQosPolicyPlugin : InterpretedTypePlugin<TimeBasedFilterQosPolicy, TimeBasedFilterQosPolicyUnmanaged>
    {
        internal TimeBasedFilterQosPolicyPlugin() : base(
            "global::DDSMonitoring.TimeBasedFilterQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new[] { 
			new StructMember("minimum_separation", Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<TimeBasedFilterQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::TimeBasedFilterQosPolicy").AddMembers(members)) ;
        }
    }
    /// <summary>
    /// Native-side mirror of PartitionQosPolicy, holding the partition names in a native string
    /// sequence.
    /// </summary>
    public struct PartitionQosPolicyUnmanaged : INativeTopicType<PartitionQosPolicy>
    {
		private NativeStringSeq name;

        /// <summary>
        /// Returns early for optionalsOnly; otherwise asks the string sequence to release what it
        /// holds, with no flag passed on.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			name.Destroy();
        }

        /// <summary>
        /// Copies the native strings into the sample's existing name collection object.
        /// </summary>
        public void FromNative(PartitionQosPolicy sample, bool keysOnly = false)
        {
			name.FromNative(sample.name);
        }

        /// <summary>
        /// The sequence bound 64 and string bound 255 match the dynamic type built by
        /// PartitionQosPolicyPlugin; allocatePointers is not passed on, only allocateMemory.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			name.Initialize(64, 64, 255, allocateMemory);
        }

        /// <summary>
        /// The 255 passed here repeats the per-string bound used in Initialize and in the dynamic
        /// type, so change all three together.
        /// </summary>
        public void ToNative(PartitionQosPolicy sample, bool keysOnly = false)
        {
			name.ToNative(sample.name, 255);
        }
    }
    /// <summary>
    /// Plugin for PartitionQosPolicy, whose single member is a bounded sequence of bounded strings.
    /// </summary>
    internal class PartitionQosPolicyPlugin : InterpretedTypePlugin<PartitionQosPolicy, PartitionQosPolicyUnmanaged>
    {
        internal PartitionQosPolicyPlugin() : base(
            "global::DDSMonitoring.PartitionQosPolicy",
            false, 
            CreateDynamicType(false))
        {
        }

        public new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // A sequence of at most 64 strings, each at most 255 characters, built through the
            // access-info factory so it can be read from the unmanaged struct.
            var members = new[] { 
			new StructMember("name", typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory, typeFactory.CreateString(255), 64), 0, false, false, false)
			 };
           
            return typeSupportFactory.CreateTypeWithAccessInfo<PartitionQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::PartitionQosPolicy").AddMembers(members)) ;
        }
    }
	/// <summary>
	/// Builds ReliabilityQosPolicyKind with ordinals 0 and 1.
	/// </summary>
	internal class ReliabilityQosPolicyKindPlugin  : EnumTypePlugin
    {
        public ReliabilityQosPolicyKindPlugin() : base(CreateDynamicType(false))
        {
        }

        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::ReliabilityQosPolicyKind")
                .AddMember(new EnumMember("BEST_EFFORT_RELIABILITY_QOS", 0))
                .AddMember(new EnumMember("RELIABLE_RELIABILITY_QOS", 1))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
	/// <summary>
	/// Builds ReliabilityQosPolicyAcknowledgmentModeKind with four explicit ordinals, 0 through 3.
	/// </summary>
	internal class ReliabilityQosPolicyAcknowledgmentModeKindPlugin  : EnumTypePlugin
    {
        public ReliabilityQosPolicyAcknowledgmentModeKindPlugin() : base(CreateDynamicType(false))
        {
        }

        internal new static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum()
                .WithName("DDSMonitoring::ReliabilityQosPolicyAcknowledgmentModeKind")
                .AddMember(new EnumMember("PROTOCOL_ACKNOWLEDGEMENT_MODE", 0))
                .AddMember(new EnumMember("APPLICATION_AUTO_ACKNOWLEDGEMENT_MODE", 1))
                .AddMember(new EnumMember("APPLICATION_ORDERED_ACKNOWLEDGEMENT_MODE", 2))
                .AddMember(new EnumMember("APPLICATION_EXPLICIT_ACKNOWLEDGEMENT_MODE", 3))
                .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                .Create();
        }
    }
    /// <summary>
    /// Native-side mirror of ReliabilityQosPolicy: an enum, a nested duration and a second enum for
    /// the acknowledgement mode.
    /// </summary>
    public struct ReliabilityQosPolicyUnmanaged : INativeTopicType<ReliabilityQosPolicy>
    {
		private ReliabilityQosPolicyKind kind;
		private Duration_tUnmanaged max_blocking_time;
		/// <summary>
		/// The field is named acknowledgementKind and its type is
		/// ReliabilityQosPolicyAcknowledgmentModeKind; both names are used as they stand in the
		/// methods below.
		/// </summary>
		private ReliabilityQosPolicyAcknowledgmentModeKind acknowledgementKind;

        /// <summary>
        /// Only the nested max_blocking_time owns anything to release; the two enums do not.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
			max_blocking_time.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Enums are copied as raw values and the duration converts itself into the sample's
        /// max_blocking_time.
        /// </summary>
        public void FromNative(ReliabilityQosPolicy sample, bool keysOnly = false)
        {
			sample.kind = this.kind;
			max_blocking_time.FromNative(sample.max_blocking_time);
			sample.acknowledgementKind = this.acknowledgementKind;
        }

        /// <summary>
        /// Both enums start at ordinal 0, BEST_EFFORT_RELIABILITY_QOS and
        /// PROTOCOL_ACKNOWLEDGEMENT_MODE, and the duration initialises itself with the given flags.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
			kind = ReliabilityQosPolicyKind.BEST_EFFORT_RELIABILITY_QOS;
			max_blocking_time.Initialize(allocatePointers, allocateMemory);
			acknowledgementKind = ReliabilityQosPolicyAcknowledgmentModeKind.PROTOCOL_ACKNOWLEDGEMENT_MODE;
        }

        /// <summary>
        /// Reads the managed sample field by field in declaration order; keysOnly has no effect.
        /// </summary>
        public void ToNative(ReliabilityQosPolicy sample, bool keysOnly = false)
        {
			kind = sample.kind;
			max_blocking_time.ToNative(sample.max_blocking_time);
			acknowledgementKind = sample.acknowledgementKind;
        }
    }
}
