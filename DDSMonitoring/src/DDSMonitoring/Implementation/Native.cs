/*
 * Describes a set of DDS QoS policy types to a dynamic type system, and copies their values
 * between managed sample objects and fixed-layout unmanaged structs. Each plugin constructor calls
 * its own CreateDynamicType(false). That method gets the type factory and the type support factory
 * from the ServiceEnvironment.Instance.Internal singleton and builds struct or enum members. For
 * nested enum or duration members, it asks the matching Support singleton for that member's
 * dynamic type. Struct types are bound to their unmanaged counterpart through
 * CreateTypeWithAccessInfo. Each unmanaged struct offers Initialize, ToNative, FromNative and
 * Destroy, stores booleans as bytes, and hands nested durations to Duration_tUnmanaged.
 */
using System;
using System.Runtime.InteropServices;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Pairs the managed ReliabilityQosPolicy sample class with ReliabilityQosPolicyUnmanaged for
    /// the interpreted plugin base. The base receives the type name string, a false flag and the
    /// dynamic type built by CreateDynamicType below.
    /// </summary>
    internal class ReliabilityQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ReliabilityQosPolicy, global::DDSMonitoring.Implementation.ReliabilityQosPolicyUnmanaged>
    {
        /// <summary>
        /// Passes false to CreateDynamicType, so the plugin's own struct type and every nested
        /// member type it looks up take the isPublic == false path. Outside callers of
        /// CreateDynamicType get the true path by default.
        /// </summary>
        internal ReliabilityQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.ReliabilityQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.ReliabilityQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds the extensible struct DDSMonitoring::ReliabilityQosPolicy from three members,
        /// whose third constructor argument counts 0, 1, 2 in the order they are added. The
        /// isPublic flag is passed on to every nested Support lookup, so the struct and its member
        /// types come from the same factory choice.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            // Both factories come from the process-wide ServiceEnvironment singleton. Only the
            // type factory depends on isPublic; the type support factory is fetched the same way
            // either way.
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The kind member reuses the dynamic type returned by the ReliabilityQosPolicyKind
            // Support singleton instead of building an enum here.
            var kindMember = new global::Renlarex.Types.Dynamic.StructMember("kind", global::DDSMonitoring.ReliabilityQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false);
            // max_blocking_time is typed by the Duration_t dynamic type from Duration_tSupport,
            // the same lookup every duration member in this file uses.
            var maxBlockingTimeMember = new global::Renlarex.Types.Dynamic.StructMember("max_blocking_time", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false);
            // The member is named acknowledgment_kind in the dynamic type. That string, not the
            // spelling of the local variable, is the name the built struct carries.
            var acknowledgementKindMember = new global::Renlarex.Types.Dynamic.StructMember("acknowledgment_kind", global::DDSMonitoring.ReliabilityQosPolicyAcknowledgmentModeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false);

            // The array order becomes the member order of the built struct, so keep it in step
            // with the 0, 1, 2 indices given above.
            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                kindMember,
                maxBlockingTimeMember,
                acknowledgementKindMember,
            };
            // CreateTypeWithAccessInfo ties the built struct description to the unmanaged struct
            // named as the generic argument. The unmanaged struct and this member list therefore
            // describe the same fields in the same order. The name string uses IDL-style ::
            // scoping.
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.ReliabilityQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::ReliabilityQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Enum plugin for DestinationOrderQosPolicyKind. The base receives only the dynamic enum type,
    /// which is built with isPublic set to false.
    /// </summary>
    internal class DestinationOrderQosPolicyKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        public DestinationOrderQosPolicyKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds an extensible enum with two literals. Each literal is given an explicit number, 0
        /// and 1, in the EnumMember constructor rather than taking one from its position in the
        /// chain.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum().WithName("DDSMonitoring::DestinationOrderQosPolicyKind")
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("BY_RECEPTION_TIMESTAMP_DESTINATIONORDER_QOS", 0))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("BY_SOURCE_TIMESTAMP_DESTINATIONORDER_QOS", 1))
            .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
            .Create();
        }
    }

    /// <summary>
    /// Enum plugin for TypeConsistencyKind, the type of the kind field in
    /// TypeConsistencyEnforcementQosPolicyUnmanaged.
    /// </summary>
    internal class TypeConsistencyKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        public TypeConsistencyKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Three literals numbered 0 to 2. DISALLOW_TYPE_COERCION, at 0, is the literal that
        /// TypeConsistencyEnforcementQosPolicyUnmanaged.Initialize writes as the default kind.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum().WithName("DDSMonitoring::TypeConsistencyKind")
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("DISALLOW_TYPE_COERCION", 0))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("ALLOW_TYPE_COERCION", 1))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("AUTO_TYPE_COERCION", 2))
            .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
            .Create();
        }
    }

    /// <summary>
    /// Sequential layout keeps the fields in memory in declaration order: the kind enum, then six
    /// one-byte flags. Adding, removing or reordering a field changes that memory layout and must
    /// be matched in the plugin's member list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct TypeConsistencyEnforcementQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy>
    {
        /// <summary>
        /// Held as the managed enum type itself, so ToNative and FromNative copy it with no
        /// conversion.
        /// </summary>
        private global::DDSMonitoring.TypeConsistencyKind kind;
        /// <summary>
        /// Each flag is a byte rather than a bool, which fixes its size at one byte. When read
        /// back, 0 means false and any non-zero value means true.
        /// </summary>
        private byte ignore_sequence_bounds;
        private byte ignore_string_bounds;
        private byte ignore_member_names;
        private byte prevent_type_widening;
        private byte force_type_validation;
        private byte ignore_enum_literal_names;

        /// <summary>
        /// Nothing to release, because every field is an enum or a byte held by value.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies native values into the managed sample. Convert.ToBoolean maps 0 to false and
        /// every other byte to true, so a native flag holding 2 reads back as true.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy sample,
            bool keysOnly = false)
        {
            sample.kind = this.kind;
            sample.ignore_sequence_bounds = global::System.Convert.ToBoolean(this.ignore_sequence_bounds);
            sample.ignore_string_bounds = global::System.Convert.ToBoolean(this.ignore_string_bounds);
            sample.ignore_member_names = global::System.Convert.ToBoolean(this.ignore_member_names);
            sample.prevent_type_widening = global::System.Convert.ToBoolean(this.prevent_type_widening);
            sample.force_type_validation = global::System.Convert.ToBoolean(this.force_type_validation);
            sample.ignore_enum_literal_names = global::System.Convert.ToBoolean(this.ignore_enum_literal_names);
        }

        /// <summary>
        /// Resets to defaults: kind gets the literal numbered 0 in the dynamic enum, and all six
        /// flags get 0, which FromNative would read as false.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.kind = global::DDSMonitoring.TypeConsistencyKind.DISALLOW_TYPE_COERCION;
            this.ignore_sequence_bounds = 0;
            this.ignore_string_bounds = 0;
            this.ignore_member_names = 0;
            this.prevent_type_widening = 0;
            this.force_type_validation = 0;
            this.ignore_enum_literal_names = 0;
        }

        /// <summary>
        /// Convert.ToByte turns true into 1 and false into 0. A round trip from ToNative to
        /// FromNative returns the same booleans, and a native 2 that is read in and written out
        /// again becomes 1.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy sample,
            bool keysOnly = false)
        {
            this.kind = sample.kind;
            this.ignore_sequence_bounds = global::System.Convert.ToByte(sample.ignore_sequence_bounds);
            this.ignore_string_bounds = global::System.Convert.ToByte(sample.ignore_string_bounds);
            this.ignore_member_names = global::System.Convert.ToByte(sample.ignore_member_names);
            this.prevent_type_widening = global::System.Convert.ToByte(sample.prevent_type_widening);
            this.force_type_validation = global::System.Convert.ToByte(sample.force_type_validation);
            this.ignore_enum_literal_names = global::System.Convert.ToByte(sample.ignore_enum_literal_names);
        }
    }

    /// <summary>
    /// Pairs TypeConsistencyEnforcementQosPolicy with the unmanaged struct above. The seven members
    /// of the dynamic type mirror that struct's seven fields in the same order.
    /// </summary>
    internal class TypeConsistencyEnforcementQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy, global::DDSMonitoring.Implementation.TypeConsistencyEnforcementQosPolicyUnmanaged>
    {
        internal TypeConsistencyEnforcementQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.TypeConsistencyEnforcementQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.TypeConsistencyEnforcementQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Members 0 to 6 are kind, taken from the TypeConsistencyKind Support singleton, followed
        /// by six boolean primitives. The dynamic type declares bool while the unmanaged struct
        /// stores byte; ToNative and FromNative convert between them.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var kindMember = new global::Renlarex.Types.Dynamic.StructMember("kind", global::DDSMonitoring.TypeConsistencyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false);
            // GetPrimitiveType<bool>() is taken from the same factory that isPublic selected for
            // the struct itself. The following five flags use the same call.
            var ignore_sequence_boundsMember = new global::Renlarex.Types.Dynamic.StructMember("ignore_sequence_bounds", typeFactory.GetPrimitiveType<bool>(), 1, false, false, false);
            var ignore_string_boundsMember = new global::Renlarex.Types.Dynamic.StructMember("ignore_string_bounds", typeFactory.GetPrimitiveType<bool>(), 2, false, false, false);
            var ignore_member_namesMember = new global::Renlarex.Types.Dynamic.StructMember("ignore_member_names", typeFactory.GetPrimitiveType<bool>(), 3, false, false, false);
            var prevent_type_wideningMember = new global::Renlarex.Types.Dynamic.StructMember("prevent_type_widening", typeFactory.GetPrimitiveType<bool>(), 4, false, false, false);
            var force_type_validationMember = new global::Renlarex.Types.Dynamic.StructMember("force_type_validation", typeFactory.GetPrimitiveType<bool>(), 5, false, false, false);
            var ignore_enum_literal_namesMember = new global::Renlarex.Types.Dynamic.StructMember("ignore_enum_literal_names", typeFactory.GetPrimitiveType<bool>(), 6, false, false, false);

            // Order here must follow ignore_sequence_bounds through ignore_enum_literal_names
            // exactly as the unmanaged fields are declared.
            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                kindMember,
                ignore_sequence_boundsMember,
                ignore_string_boundsMember,
                ignore_member_namesMember,
                prevent_type_wideningMember,
                force_type_validationMember,
                ignore_enum_literal_namesMember,
            };
            // Bound to TypeConsistencyEnforcementQosPolicyUnmanaged, so a field change in that
            // struct needs a matching member change here.
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.TypeConsistencyEnforcementQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::TypeConsistencyEnforcementQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Enum plugin for the scope field of DestinationOrderQosPolicy.
    /// </summary>
    internal class DestinationOrderQosPolicyScopeKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        public DestinationOrderQosPolicyScopeKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Two literals: INSTANCE_SCOPE_DESTINATIONORDER_QOS at 0 and
        /// TOPIC_SCOPE_DESTINATIONORDER_QOS at 1. The literal at 0 is the default that
        /// DestinationOrderQosPolicyUnmanaged.Initialize assigns.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum().WithName("DDSMonitoring::DestinationOrderQosPolicyScopeKind")
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("INSTANCE_SCOPE_DESTINATIONORDER_QOS", 0))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("TOPIC_SCOPE_DESTINATIONORDER_QOS", 1))
            .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
            .Create();
        }
    }

    /// <summary>
    /// Sequential layout of two enums followed by a Duration_tUnmanaged field. Every lifecycle
    /// method handles the two enums directly and calls the matching method on the duration field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DestinationOrderQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.DestinationOrderQosPolicy>
    {
        private global::DDSMonitoring.DestinationOrderQosPolicyKind kind;
        private global::DDSMonitoring.DestinationOrderQosPolicyScopeKind scope;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged source_timestamp_tolerance;

        /// <summary>
        /// Returns at once when only optional members are to be released; otherwise it forwards to
        /// the nested duration. Past the early return, optionalsOnly is always false, so the
        /// duration always gets a full Destroy.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            if (optionalsOnly) {
                return;
            }
            this.source_timestamp_tolerance.Destroy(optionalsOnly);
        }

        /// <summary>
        /// The enums are copied straight across. The duration is converted by
        /// Duration_tUnmanaged.FromNative, which is handed the sample's source_timestamp_tolerance
        /// member as its target.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.DestinationOrderQosPolicy sample,
            bool keysOnly = false)
        {
            sample.kind = this.kind;
            sample.scope = this.scope;
            this.source_timestamp_tolerance.FromNative(sample.source_timestamp_tolerance);
        }

        /// <summary>
        /// Both enums take their literals numbered 0. The duration is initialized with the same
        /// allocation flags the caller passed in, so the caller's choice reaches the nested member
        /// as well.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.kind = global::DDSMonitoring.DestinationOrderQosPolicyKind.BY_RECEPTION_TIMESTAMP_DESTINATIONORDER_QOS;
            this.scope = global::DDSMonitoring.DestinationOrderQosPolicyScopeKind.INSTANCE_SCOPE_DESTINATIONORDER_QOS;
            this.source_timestamp_tolerance.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Mirrors FromNative: the enums are copied, and the duration field is filled by
        /// Duration_tUnmanaged.ToNative from the sample's source_timestamp_tolerance.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.DestinationOrderQosPolicy sample,
            bool keysOnly = false)
        {
            this.kind = sample.kind;
            this.scope = sample.scope;
            this.source_timestamp_tolerance.ToNative(sample.source_timestamp_tolerance);
        }
    }

    /// <summary>
    /// Pairs DestinationOrderQosPolicy with DestinationOrderQosPolicyUnmanaged and builds its
    /// dynamic type on the isPublic == false path.
    /// </summary>
    internal class DestinationOrderQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.DestinationOrderQosPolicy, global::DDSMonitoring.Implementation.DestinationOrderQosPolicyUnmanaged>
    {
        internal DestinationOrderQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.DestinationOrderQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.DestinationOrderQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Members kind, scope and source_timestamp_tolerance sit at 0, 1 and 2, matching the field
        /// order of DestinationOrderQosPolicyUnmanaged. Both enum members and the duration member
        /// take their types from Support singletons, using the same isPublic value.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var kindMember = new global::Renlarex.Types.Dynamic.StructMember("kind", global::DDSMonitoring.DestinationOrderQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false);
            var scopeMember = new global::Renlarex.Types.Dynamic.StructMember("scope", global::DDSMonitoring.DestinationOrderQosPolicyScopeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false);
            var source_timestamp_toleranceMember = new global::Renlarex.Types.Dynamic.StructMember("source_timestamp_tolerance", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                kindMember,
                scopeMember,
                source_timestamp_toleranceMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.DestinationOrderQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::DestinationOrderQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Enum plugin for HistoryQosPolicyKind, the type of both HistoryQosPolicyUnmanaged.kind and
    /// DurabilityServiceQosPolicyUnmanaged.history_kind.
    /// </summary>
    internal class HistoryQosPolicyKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        public HistoryQosPolicyKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// KEEP_LAST_HISTORY_QOS is at 0 and KEEP_ALL_HISTORY_QOS at 1. Both Initialize methods
        /// that set a history kind in this file use the literal at 0.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum().WithName("DDSMonitoring::HistoryQosPolicyKind")
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("KEEP_LAST_HISTORY_QOS", 0))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("KEEP_ALL_HISTORY_QOS", 1))
            .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
            .Create();
        }
    }

    /// <summary>
    /// Enum plugin for RefilterQosPolicyKind, built on the isPublic == false path like the other
    /// enum plugins.
    /// </summary>
    internal class RefilterQosPolicyKindPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        public RefilterQosPolicyKindPlugin()
            : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Three literals numbered 0 to 2, with NONE_REFILTER_QOS first at 0.
        /// </summary>
        internal static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            return typeFactory.BuildEnum().WithName("DDSMonitoring::RefilterQosPolicyKind")
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("NONE_REFILTER_QOS", 0))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("ALL_REFILTER_QOS", 1))
            .AddMember(new global::Renlarex.Types.Dynamic.EnumMember("ON_DEMAND_REFILTER_QOS", 2))
            .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
            .Create();
        }
    }

    /// <summary>
    /// Flat sequential layout: the kind enum followed by a 32-bit depth. No field refers to other
    /// memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct HistoryQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.HistoryQosPolicy>
    {
        private global::DDSMonitoring.HistoryQosPolicyKind kind;
        private int depth;

        /// <summary>
        /// Empty, because kind and depth are plain values.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies both fields unchanged. Depth is passed through as it is, so a native depth of 0
        /// or a negative number reaches the sample with that same value.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.HistoryQosPolicy sample,
            bool keysOnly = false)
        {
            sample.kind = this.kind;
            sample.depth = this.depth;
        }

        /// <summary>
        /// Defaults to the KEEP_LAST_HISTORY_QOS literal with a depth of 0.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.kind = global::DDSMonitoring.HistoryQosPolicyKind.KEEP_LAST_HISTORY_QOS;
            this.depth = 0;
        }

        /// <summary>
        /// Copies kind and depth straight from the sample; this method accepts any int depth
        /// without a check.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.HistoryQosPolicy sample,
            bool keysOnly = false)
        {
            this.kind = sample.kind;
            this.depth = sample.depth;
        }
    }

    /// <summary>
    /// Pairs HistoryQosPolicy with HistoryQosPolicyUnmanaged, building its dynamic type on the
    /// isPublic == false path.
    /// </summary>
    internal class HistoryQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.HistoryQosPolicy, global::DDSMonitoring.Implementation.HistoryQosPolicyUnmanaged>
    {
        internal HistoryQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.HistoryQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.HistoryQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Two members: kind, from the HistoryQosPolicyKind Support singleton, at 0, and an int
        /// primitive depth at 1, which matches the int depth field of the unmanaged struct.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var kindMember = new global::Renlarex.Types.Dynamic.StructMember("kind", global::DDSMonitoring.HistoryQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false);
            var depthMember = new global::Renlarex.Types.Dynamic.StructMember("depth", typeFactory.GetPrimitiveType<int>(), 1, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                kindMember,
                depthMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.HistoryQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::HistoryQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Six consecutive 32-bit ints in sequential order. ResourceLimitsQosPolicyPlugin uses the same
    /// order for dynamic type members 0 to 5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ResourceLimitsQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.ResourceLimitsQosPolicy>
    {
        private int max_samples;
        private int max_instances;
        private int max_samples_per_instance;
        private int initial_samples;
        private int initial_instances;
        private int instance_hash_buckets;

        /// <summary>
        /// Nothing to release; all six fields are plain ints.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies field for field with no checks. A native max_samples of -1 or 0, for example,
        /// arrives in the sample unchanged.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.ResourceLimitsQosPolicy sample,
            bool keysOnly = false)
        {
            sample.max_samples = this.max_samples;
            sample.max_instances = this.max_instances;
            sample.max_samples_per_instance = this.max_samples_per_instance;
            sample.initial_samples = this.initial_samples;
            sample.initial_instances = this.initial_instances;
            sample.instance_hash_buckets = this.instance_hash_buckets;
        }

        /// <summary>
        /// Every limit starts at 0, and no larger default is substituted here.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.max_samples = 0;
            this.max_instances = 0;
            this.max_samples_per_instance = 0;
            this.initial_samples = 0;
            this.initial_instances = 0;
            this.instance_hash_buckets = 0;
        }

        /// <summary>
        /// Mirrors FromNative: the six ints go from the sample to the native fields in declaration
        /// order, each passed through as it is.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.ResourceLimitsQosPolicy sample,
            bool keysOnly = false)
        {
            this.max_samples = sample.max_samples;
            this.max_instances = sample.max_instances;
            this.max_samples_per_instance = sample.max_samples_per_instance;
            this.initial_samples = sample.initial_samples;
            this.initial_instances = sample.initial_instances;
            this.instance_hash_buckets = sample.instance_hash_buckets;
        }
    }

    /// <summary>
    /// Pairs ResourceLimitsQosPolicy with ResourceLimitsQosPolicyUnmanaged, building its dynamic
    /// type on the isPublic == false path.
    /// </summary>
    internal class ResourceLimitsQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ResourceLimitsQosPolicy, global::DDSMonitoring.Implementation.ResourceLimitsQosPolicyUnmanaged>
    {
        internal ResourceLimitsQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.ResourceLimitsQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.ResourceLimitsQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds six int primitive members, indexed 0 to 5 in the field order of
        /// ResourceLimitsQosPolicyUnmanaged. No member here needs a Support lookup, so isPublic
        /// only selects the type factory.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var max_samplesMember = new global::Renlarex.Types.Dynamic.StructMember("max_samples", typeFactory.GetPrimitiveType<int>(), 0, false, false, false);
            var max_instancesMember = new global::Renlarex.Types.Dynamic.StructMember("max_instances", typeFactory.GetPrimitiveType<int>(), 1, false, false, false);
            var max_samples_per_instanceMember = new global::Renlarex.Types.Dynamic.StructMember("max_samples_per_instance", typeFactory.GetPrimitiveType<int>(), 2, false, false, false);
            var initial_samplesMember = new global::Renlarex.Types.Dynamic.StructMember("initial_samples", typeFactory.GetPrimitiveType<int>(), 3, false, false, false);
            var initial_instancesMember = new global::Renlarex.Types.Dynamic.StructMember("initial_instances", typeFactory.GetPrimitiveType<int>(), 4, false, false, false);
            var instance_hash_bucketsMember = new global::Renlarex.Types.Dynamic.StructMember("instance_hash_buckets", typeFactory.GetPrimitiveType<int>(), 5, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                max_samplesMember,
                max_instancesMember,
                max_samples_per_instanceMember,
                initial_samplesMember,
                initial_instancesMember,
                instance_hash_bucketsMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.ResourceLimitsQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::ResourceLimitsQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// A single one-byte flag in sequential layout, stored as byte so its size is fixed at one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct EntityFactoryQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.EntityFactoryQosPolicy>
    {
        private byte autoenable_created_entities;

        /// <summary>
        /// Nothing to release for a single byte field.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
        }

        /// <summary>
        /// Any non-zero native byte becomes true in the sample; only 0 gives false.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.EntityFactoryQosPolicy sample,
            bool keysOnly = false)
        {
            sample.autoenable_created_entities = global::System.Convert.ToBoolean(this.autoenable_created_entities);
        }

        /// <summary>
        /// Starts the flag at 0, which FromNative reads as false.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.autoenable_created_entities = 0;
        }

        /// <summary>
        /// Convert.ToByte writes 1 for true and 0 for false.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.EntityFactoryQosPolicy sample,
            bool keysOnly = false)
        {
            this.autoenable_created_entities = global::System.Convert.ToByte(sample.autoenable_created_entities);
        }
    }

    /// <summary>
    /// Pairs EntityFactoryQosPolicy with EntityFactoryQosPolicyUnmanaged.
    /// </summary>
    internal class EntityFactoryQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.EntityFactoryQosPolicy, global::DDSMonitoring.Implementation.EntityFactoryQosPolicyUnmanaged>
    {
        internal EntityFactoryQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.EntityFactoryQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.EntityFactoryQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// One bool member at index 0. The unmanaged struct keeps it as a byte, and ToNative and
        /// FromNative convert between the two.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var autoenable_created_entitiesMember = new global::Renlarex.Types.Dynamic.StructMember("autoenable_created_entities", typeFactory.GetPrimitiveType<bool>(), 0, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                autoenable_created_entitiesMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.EntityFactoryQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::EntityFactoryQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// A byte flag followed by two Duration_tUnmanaged fields in sequential layout. The two
    /// durations are handled by calls to their own lifecycle methods.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct WriterDataLifecycleQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.WriterDataLifecycleQosPolicy>
    {
        private byte autodispose_unregistered_instances;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_unregistered_instances_delay;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_disposed_instances_delay;

        /// <summary>
        /// Returns early when only optionals are to be released. Otherwise both durations are
        /// destroyed in field order, the unregistered delay first and then the disposed delay, each
        /// with optionalsOnly already known to be false.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            if (optionalsOnly) {
                return;
            }
            this.autopurge_unregistered_instances_delay.Destroy(optionalsOnly);
            this.autopurge_disposed_instances_delay.Destroy(optionalsOnly);
        }

        /// <summary>
        /// The flag is converted so that any non-zero byte means true. Each duration is filled by
        /// Duration_tUnmanaged.FromNative into the sample member of the same name.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.WriterDataLifecycleQosPolicy sample,
            bool keysOnly = false)
        {
            sample.autodispose_unregistered_instances = global::System.Convert.ToBoolean(this.autodispose_unregistered_instances);
            this.autopurge_unregistered_instances_delay.FromNative(sample.autopurge_unregistered_instances_delay);
            this.autopurge_disposed_instances_delay.FromNative(sample.autopurge_disposed_instances_delay);
        }

        /// <summary>
        /// Sets the flag to 0 and initializes both durations with the caller's allocation flags, in
        /// field order.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.autodispose_unregistered_instances = 0;
            this.autopurge_unregistered_instances_delay.Initialize(allocatePointers, allocateMemory);
            this.autopurge_disposed_instances_delay.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// true becomes 1 and false becomes 0 for the flag. Each duration is converted from the
        /// sample member of the same name by Duration_tUnmanaged.ToNative.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.WriterDataLifecycleQosPolicy sample,
            bool keysOnly = false)
        {
            this.autodispose_unregistered_instances = global::System.Convert.ToByte(sample.autodispose_unregistered_instances);
            this.autopurge_unregistered_instances_delay.ToNative(sample.autopurge_unregistered_instances_delay);
            this.autopurge_disposed_instances_delay.ToNative(sample.autopurge_disposed_instances_delay);
        }
    }

    /// <summary>
    /// Pairs WriterDataLifecycleQosPolicy with WriterDataLifecycleQosPolicyUnmanaged.
    /// </summary>
    internal class WriterDataLifecycleQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.WriterDataLifecycleQosPolicy, global::DDSMonitoring.Implementation.WriterDataLifecycleQosPolicyUnmanaged>
    {
        internal WriterDataLifecycleQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.WriterDataLifecycleQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.WriterDataLifecycleQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The bool flag is member 0 and the two Duration_t members are 1 and 2, matching the field
        /// order of the unmanaged struct.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var autodispose_unregistered_instancesMember = new global::Renlarex.Types.Dynamic.StructMember("autodispose_unregistered_instances", typeFactory.GetPrimitiveType<bool>(), 0, false, false, false);
            var autopurge_unregistered_instances_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_unregistered_instances_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false);
            var autopurge_disposed_instances_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_disposed_instances_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                autodispose_unregistered_instancesMember,
                autopurge_unregistered_instances_delayMember,
                autopurge_disposed_instances_delayMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.WriterDataLifecycleQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::WriterDataLifecycleQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Four Duration_tUnmanaged fields in sequential layout, with no other data. Every lifecycle
    /// method below walks them in this same declaration order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ReaderDataLifecycleQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.ReaderDataLifecycleQosPolicy>
    {
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_nowriter_samples_delay;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_disposed_samples_delay;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_disposed_instances_delay;
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged autopurge_nowriter_instances_delay;

        /// <summary>
        /// Returns early when only optionals are to be released. Otherwise it destroys all four
        /// durations in field order, passing along optionalsOnly, which is false at that point.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            if (optionalsOnly) {
                return;
            }
            this.autopurge_nowriter_samples_delay.Destroy(optionalsOnly);
            this.autopurge_disposed_samples_delay.Destroy(optionalsOnly);
            this.autopurge_disposed_instances_delay.Destroy(optionalsOnly);
            this.autopurge_nowriter_instances_delay.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Made up only of nested conversions. Each duration fills the sample member that has the
        /// same name, through Duration_tUnmanaged.FromNative.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.ReaderDataLifecycleQosPolicy sample,
            bool keysOnly = false)
        {
            this.autopurge_nowriter_samples_delay.FromNative(sample.autopurge_nowriter_samples_delay);
            this.autopurge_disposed_samples_delay.FromNative(sample.autopurge_disposed_samples_delay);
            this.autopurge_disposed_instances_delay.FromNative(sample.autopurge_disposed_instances_delay);
            this.autopurge_nowriter_instances_delay.FromNative(sample.autopurge_nowriter_instances_delay);
        }

        /// <summary>
        /// Each duration is initialized with the caller's allocation flags, so the whole struct
        /// follows one allocation choice.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.autopurge_nowriter_samples_delay.Initialize(allocatePointers, allocateMemory);
            this.autopurge_disposed_samples_delay.Initialize(allocatePointers, allocateMemory);
            this.autopurge_disposed_instances_delay.Initialize(allocatePointers, allocateMemory);
            this.autopurge_nowriter_instances_delay.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Converts each sample duration into the native field of the same name, in declaration
        /// order.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.ReaderDataLifecycleQosPolicy sample,
            bool keysOnly = false)
        {
            this.autopurge_nowriter_samples_delay.ToNative(sample.autopurge_nowriter_samples_delay);
            this.autopurge_disposed_samples_delay.ToNative(sample.autopurge_disposed_samples_delay);
            this.autopurge_disposed_instances_delay.ToNative(sample.autopurge_disposed_instances_delay);
            this.autopurge_nowriter_instances_delay.ToNative(sample.autopurge_nowriter_instances_delay);
        }
    }

    /// <summary>
    /// Pairs ReaderDataLifecycleQosPolicy with ReaderDataLifecycleQosPolicyUnmanaged.
    /// </summary>
    internal class ReaderDataLifecycleQosPolicyPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.ReaderDataLifecycleQosPolicy, global::DDSMonitoring.Implementation.ReaderDataLifecycleQosPolicyUnmanaged>
    {
        internal ReaderDataLifecycleQosPolicyPlugin()
            : base(
                  "global::DDSMonitoring.ReaderDataLifecycleQosPolicy",
                  false,
                  global::DDSMonitoring.Implementation.ReaderDataLifecycleQosPolicyPlugin.CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Four Duration_t members at indices 0 to 3. Each is looked up through Duration_tSupport
        /// with the same isPublic value, and they follow the field order of the unmanaged struct.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var typeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var autopurge_nowriter_samples_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_nowriter_samples_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false);
            var autopurge_disposed_samples_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_disposed_samples_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false);
            var autopurge_disposed_instances_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_disposed_instances_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false);
            var autopurge_nowriter_instances_delayMember = new global::Renlarex.Types.Dynamic.StructMember("autopurge_nowriter_instances_delay", global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false);

            var members = new global::Renlarex.Types.Dynamic.StructMember[] {
                autopurge_nowriter_samples_delayMember,
                autopurge_disposed_samples_delayMember,
                autopurge_disposed_instances_delayMember,
                autopurge_nowriter_instances_delayMember,
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.ReaderDataLifecycleQosPolicyUnmanaged>(typeFactory.BuildStruct().WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::ReaderDataLifecycleQosPolicy").AddMembers(members));
        }
    }

    /// <summary>
    /// Sequential layout with the duration first, then the history kind enum and four 32-bit ints.
    /// history_kind uses the same HistoryQosPolicyKind enum as HistoryQosPolicyUnmanaged.kind.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DurabilityServiceQosPolicyUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DDSMonitoring.DurabilityServiceQosPolicy>
    {
        private global::DDSMonitoring.Implementation.Duration_tUnmanaged service_cleanup_delay;
        private global::DDSMonitoring.HistoryQosPolicyKind history_kind;
        private int history_depth;
        private int max_samples;
        private int max_instances;
        private int max_samples_per_instance;

        /// <summary>
        /// Returns early when only optionals are to be released; otherwise it destroys the single
        /// nested duration. The enum and the ints need no release.
        /// </summary>
        public void Destroy(
            bool optionalsOnly)
        {
            if (optionalsOnly) {
                return;
            }
            this.service_cleanup_delay.Destroy(optionalsOnly);
        }

        /// <summary>
        /// The duration is converted first, in field order. The history kind and the four ints are
        /// then copied unchanged, so zero or negative values pass through as they are.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.DurabilityServiceQosPolicy sample,
            bool keysOnly = false)
        {
            this.service_cleanup_delay.FromNative(sample.service_cleanup_delay);
            sample.history_kind = this.history_kind;
            sample.history_depth = this.history_depth;
            sample.max_samples = this.max_samples;
            sample.max_instances = this.max_instances;
            sample.max_samples_per_instance = this.max_samples_per_instance;
        }

        /// <summary>
        /// Initializes the duration with the caller's allocation flags, sets history_kind to the
        /// KEEP_LAST_HISTORY_QOS literal at 0, and sets every int to 0.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.service_cleanup_delay.Initialize(allocatePointers, allocateMemory);
            this.history_kind = global::DDSMonitoring.HistoryQosPolicyKind.KEEP_LAST_HISTORY_QOS;
            this.history_depth = 0;
            this.max_samples = 0;
            this.max_instances = 0;
            this.max_samples_per_instance = 0;
        }

        /// <summary>
        /// Mirrors FromNative: the duration is filled from the sample first, then the enum and the
        /// four ints are copied in declaration order.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.DurabilityServiceQosPolicy sample,
            bool keysOnly = false)
        {
            this.service_cleanup_delay.ToNative(sample.service_cleanup_delay);
            this.history_kind = sample.history_kind;
            this.history_depth = sample.history_depth;
            this.max_samples = sample.max_samples;
            this.max_instances = sample.max_instances;
            this.max_samples_per_instance = sample.max_samples_per_instance;
        }
    }
}
