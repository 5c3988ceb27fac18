/*
 * Converts RtpsWellKnownPorts_t, seven 32-bit integer settings, between its managed form and a
 * native struct of seven ints, and describes it as a dynamic struct. Every member is a plain value
 * copied one for one: ToNative reads from the managed sample, FromNative writes back into it, and
 * Initialize sets all seven to zero. Nothing owns native storage, so Destroy is empty. Unlike the
 * other described types here, the dynamic description uses Final extensibility.
 */
namespace DDSMonitoring.Implementation
{
    #region RtpsWellKnownPorts_tPlugin

    /**
     * The native type for structure RtpsWellKnownPorts_t
     */
    unsafe public struct RtpsWellKnownPorts_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<RtpsWellKnownPorts_t>
    {
        /// <summary>
        /// Field order matches member IDs 0 to 6 in CreateDynamicType; the base, the two gains and
        /// the four offsets are all signed ints.
        /// </summary>
        private int  port_base;
        private int  domain_id_gain;
        private int  participant_id_gain;
        private int  builtin_multicast_port_offset;
        private int  builtin_unicast_port_offset;
        private int  user_multicast_port_offset;
        private int  user_unicast_port_offset;

        /// <summary>
        /// Seven inline ints own no memory, so both a full destroy and an optional-only destroy
        /// have nothing to do.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// keysOnly has no effect; every field is written back on each call.
        /// </summary>
        public void FromNative(RtpsWellKnownPorts_t sample, bool
            keysOnly = false)
        {
            // These are straight copies with no range check, so any int value, negative included,
            // passes through unchanged.
            sample.port_base = port_base;
            sample.domain_id_gain = domain_id_gain;
            sample.participant_id_gain = participant_id_gain;
            sample.builtin_multicast_port_offset = builtin_multicast_port_offset;
            sample.builtin_unicast_port_offset = builtin_unicast_port_offset;
            sample.user_multicast_port_offset = user_multicast_port_offset;
            sample.user_unicast_port_offset = user_unicast_port_offset;
        }

        /// <summary>
        /// Neither allocation flag matters, since no field owns a buffer.
        /// </summary>
        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            // After Initialize every field is zero.
            port_base = 0;
            domain_id_gain = 0;
            participant_id_gain = 0;
            builtin_multicast_port_offset = 0;
            builtin_unicast_port_offset = 0;
            user_multicast_port_offset = 0;
            user_unicast_port_offset = 0;
        }

        /// <summary>
        /// Mirror of FromNative, copying the seven managed values into the native fields in the
        /// same order.
        /// </summary>
        public void ToNative(RtpsWellKnownPorts_t sample, bool keysOnly = false)
        {
            // keysOnly has no effect; all seven fields are copied on every call.
            port_base = sample.port_base;
            domain_id_gain = sample.domain_id_gain;
            participant_id_gain = sample.participant_id_gain;
            builtin_multicast_port_offset = sample.builtin_multicast_port_offset;
            builtin_unicast_port_offset = sample.builtin_unicast_port_offset;
            user_multicast_port_offset = sample.user_multicast_port_offset;
            user_unicast_port_offset = sample.user_unicast_port_offset;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure RtpsWellKnownPorts_t is mapped to
     * the native type RtpsWellKnownPorts_tUnmanaged.
     */
    internal class RtpsWellKnownPorts_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<RtpsWellKnownPorts_t, RtpsWellKnownPorts_tUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * RtpsWellKnownPorts_tSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal RtpsWellKnownPorts_tPlugin()
            : base($"global::DDSMonitoring.RtpsWellKnownPorts_t", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic selects the type factory that supplies the int primitive for every member.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The support factory is read from the same service environment whatever isPublic is.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Seven int members with IDs 0 to 6, listed in the native field order.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "port_base",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "domain_id_gain",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "participant_id_gain",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        2,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "builtin_multicast_port_offset",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        3,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "builtin_unicast_port_offset",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        4,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "user_multicast_port_offset",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        5,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "user_unicast_port_offset",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        6,
                        false, false, false)
            };
            // Final extensibility, under the OMG XTypes rules that ExtensibilityKind names, fixes
            // the member list, so a peer type with members appended would not match; the
            // Appendable types in this namespace allow members to be added at the end.
            return typeSupportFactory.CreateTypeWithAccessInfo<RtpsWellKnownPorts_tUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Final)
                            .WithName("DDSMonitoring::RtpsWellKnownPorts_t")
                            .AddMembers(members));
        }
    }

    #endregion // RtpsWellKnownPorts_tPlugin
} // namespace DDSMonitoring.Implementation
