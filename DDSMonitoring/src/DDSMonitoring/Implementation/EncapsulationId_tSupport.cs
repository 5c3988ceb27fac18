namespace DDSMonitoring.Implementation
{
    #region EncapsulationId_tPlugin

    /**
     * The native type for alias EncapsulationId_t
     */
    unsafe public struct EncapsulationId_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<EncapsulationId_t>
    {
        /// <summary>
        /// The alias wraps one ushort; Value is the only state, so conversion is a direct copy.
        /// </summary>
        private ushort Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(EncapsulationId_t sample, bool
            keysOnly = false)
        {
            sample.Value = Value;
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            Value = 0;
        }

        public void ToNative(EncapsulationId_t sample, bool keysOnly = false)
        {
            Value = sample.Value;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined alias EncapsulationId_t is mapped to
     * the native type EncapsulationId_tUnmanaged.
     */
    internal class EncapsulationId_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<EncapsulationId_t, EncapsulationId_tUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * EncapsulationId_tSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal EncapsulationId_tPlugin()
            : base($"global::DDSMonitoring.EncapsulationId_t", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // An alias, rather than a struct, keeps the wire form identical to a bare ushort.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<EncapsulationId_tUnmanaged>(
                factory, 
                "EncapsulationId_t", 
                (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<ushort>(), 
                false);
        }
    }

    #endregion // EncapsulationId_tPlugin
} // namespace DDSMonitoring.Implementation
