/*
 * Describes the DurabilityServiceQosPolicy value as an appendable dynamic struct with six members
 * and links it to the native DurabilityServiceQosPolicyUnmanaged struct through the type support
 * factory. The constructor builds the description once with isPublic false, while a direct call to
 * CreateDynamicType defaults to the public factory. Two members reuse the types of Duration_t and
 * HistoryQosPolicyKind from their support singletons, and the four counts are plain 32-bit ints.
 */
namespace DDSMonitoring.Implementation
{
    #region DurabilityServiceQosPolicyPlugin

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure DurabilityServiceQosPolicy is mapped to
     * the native type DurabilityServiceQosPolicyUnmanaged.
     */
    internal class DurabilityServiceQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DurabilityServiceQosPolicy, DurabilityServiceQosPolicyUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * DurabilityServiceQosPolicySupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal DurabilityServiceQosPolicyPlugin()
            : base($"global::DDSMonitoring.DurabilityServiceQosPolicy", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic picks the type factory; the same flag goes to the Duration_t and
            // HistoryQosPolicyKind lookups, so the nested types come from the matching factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The support factory is taken from the same service environment whatever isPublic is.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member IDs run 0 to 5 in array order; history_depth, max_samples, max_instances and
            // max_samples_per_instance each ask the factory for its int primitive type.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "service_cleanup_delay",
                        Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "history_kind",
                        HistoryQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "history_depth",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        2,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "max_samples",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        3,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "max_instances",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        4,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "max_samples_per_instance",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        5,
                        false, false, false)
            };
            // The struct is Appendable and named in the scoped
            // DDSMonitoring::DurabilityServiceQosPolicy form, and the type argument ties it to
            // DurabilityServiceQosPolicyUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo<DurabilityServiceQosPolicyUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::DurabilityServiceQosPolicy")
                            .AddMembers(members));
        }
    }

    #endregion // DurabilityServiceQosPolicyPlugin
} // namespace DDSMonitoring.Implementation
