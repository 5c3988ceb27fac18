namespace DDSMonitoring.Implementation
{
    #region SystemResourceLimitsQosPolicyPlugin

    /**
     * The native type for structure SystemResourceLimitsQosPolicy
     */
    unsafe public struct SystemResourceLimitsQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<SystemResourceLimitsQosPolicy>
    {
        /// <summary>
        /// This field mirrors the single int member declared at index 0 in CreateDynamicType; the
        /// two must change together.
        /// </summary>
        private int max_objects_per_thread;

        /// <summary>
        /// Nothing to free, because the struct holds only a value-type field and owns no native
        /// memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(SystemResourceLimitsQosPolicy sample, bool keysOnly = false)
        {
            // FromNative copies native data into the managed sample, and ToNative goes the other
            // way, so both must list the same fields.
            sample.max_objects_per_thread = max_objects_per_thread;
        }

        /// <summary>
        /// The allocation flags are ignored here since there are no pointers or buffers to set up.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            max_objects_per_thread = 0;
        }

        public void ToNative(SystemResourceLimitsQosPolicy sample, bool keysOnly = false)
        {
            max_objects_per_thread = sample.max_objects_per_thread;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure SystemResourceLimitsQosPolicy is mapped to
     * the native type SystemResourceLimitsQosPolicyUnmanaged.
     */
    internal class SystemResourceLimitsQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<SystemResourceLimitsQosPolicy, SystemResourceLimitsQosPolicyUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * SystemResourceLimitsQosPolicySupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal SystemResourceLimitsQosPolicyPlugin()
            : base($"global::DDSMonitoring.SystemResourceLimitsQosPolicy", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory must come from the same isPublic choice used for nested types, so that
            // members and the enclosing struct share one factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "max_objects_per_thread",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        0,
                        false, false, false)
            };
            // The name given here is the scoped type name that other participants match against,
            // so it must not change on one side only.
            return typeSupportFactory.CreateTypeWithAccessInfo<SystemResourceLimitsQosPolicyUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::SystemResourceLimitsQosPolicy")
                            .AddMembers(members));
        }
    }

    #endregion // SystemResourceLimitsQosPolicyPlugin
} // namespace DDSMonitoring.Implementation
