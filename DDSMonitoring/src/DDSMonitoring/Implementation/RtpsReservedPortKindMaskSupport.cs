namespace DDSMonitoring.Implementation
{
    #region RtpsReservedPortKindMaskPlugin

    /**
     * The native type for alias RtpsReservedPortKindMask
     */
    unsafe public struct RtpsReservedPortKindMaskUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<RtpsReservedPortKindMask>
    {
        /// <summary>
        /// The mask is carried as a plain int with no check on which bits are set.
        /// </summary>
        private int Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(RtpsReservedPortKindMask sample, bool
            keysOnly = false)
        {
            sample.Value = Value;
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            Value = 0;
        }

        public void ToNative(RtpsReservedPortKindMask sample, bool keysOnly = false)
        {
            Value = sample.Value;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined alias RtpsReservedPortKindMask is mapped to
     * the native type RtpsReservedPortKindMaskUnmanaged.
     */
    internal class RtpsReservedPortKindMaskPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<RtpsReservedPortKindMask, RtpsReservedPortKindMaskUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * RtpsReservedPortKindMaskSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal RtpsReservedPortKindMaskPlugin()
            : base($"global::DDSMonitoring.RtpsReservedPortKindMask", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The last argument is passed as false here, the same as for EncapsulationId_t.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<RtpsReservedPortKindMaskUnmanaged>(
                factory, 
                "RtpsReservedPortKindMask", 
                (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(), 
                false);
        }
    }

    #endregion // RtpsReservedPortKindMaskPlugin
} // namespace DDSMonitoring.Implementation
