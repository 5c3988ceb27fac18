namespace DDSMonitoring.Implementation
{
    #region ProtocolVersion_tPlugin

    /**
     * The native type for structure ProtocolVersion_t
     */
    unsafe public struct ProtocolVersion_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<ProtocolVersion_t>
    {
        /// <summary>
        /// These bytes are numeric values and are copied without any character conversion.
        /// </summary>
        private byte  major;
        private byte  minor;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(ProtocolVersion_t sample, bool
            keysOnly = false)
        {
            sample.major = major;
            sample.minor = minor;
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            major = 0;
            minor = 0;
        }

        public void ToNative(ProtocolVersion_t sample, bool keysOnly = false)
        {
            major = sample.major;
            minor = sample.minor;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure ProtocolVersion_t is mapped to
     * the native type ProtocolVersion_tUnmanaged.
     */
    internal class ProtocolVersion_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<ProtocolVersion_t, ProtocolVersion_tUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * ProtocolVersion_tSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal ProtocolVersion_tPlugin()
            : base($"global::DDSMonitoring.ProtocolVersion_t", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "major",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<byte>(),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "minor",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<byte>(),
                        1,
                        false, false, false)
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<ProtocolVersion_tUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::ProtocolVersion_t")
                            .AddMembers(members));
        }
    }

    #endregion // ProtocolVersion_tPlugin
} // namespace DDSMonitoring.Implementation
