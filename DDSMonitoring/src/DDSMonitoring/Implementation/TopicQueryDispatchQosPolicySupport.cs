/*
 * Converts TopicQueryDispatchQosPolicy between managed and native form and describes it as an
 * appendable dynamic struct of three members. The native struct keeps enable as a byte,
 * publication_period as a nested Duration_tUnmanaged and samples_per_period as an int. The nested
 * duration handles its own initialization, copying and release, while the two scalars are copied
 * directly in each method.
 */
namespace DDSMonitoring.Implementation
{
    #region TopicQueryDispatchQosPolicyPlugin

    /**
     * The native type for structure TopicQueryDispatchQosPolicy
     */
    unsafe public struct TopicQueryDispatchQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TopicQueryDispatchQosPolicy>
    {
        /// <summary>
        /// Field order matches member IDs 0 to 2 of the dynamic type.
        /// </summary>
        private byte  enable;
        /// <summary>
        /// Nested native struct that owns whatever the duration needs; the methods below delegate
        /// to it.
        /// </summary>
        private Duration_tUnmanaged publication_period;
        private int  samples_per_period;

        public void Destroy(bool optionalsOnly)
        {
            // An optional-only request returns at once; a full destroy reaches the nested duration
            // with optionalsOnly false.
            if (optionalsOnly)
            {
                return;
            }

            // Only the duration can own native resources; enable and samples_per_period are inline
            // values.
            publication_period.Destroy(optionalsOnly);
        }

        public void FromNative(TopicQueryDispatchQosPolicy sample, bool
            keysOnly = false)
        {
            // Any nonzero byte reads as true; ToNative writes 1 or 0.
            sample.enable = System.Convert.ToBoolean(enable);
            // The duration fills sample.publication_period itself and always copies it in full.
            publication_period.FromNative(sample.publication_period, false);
            // The int is copied as it is, with no range check.
            sample.samples_per_period = samples_per_period;
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            enable = 0;
            // Only the nested duration receives the allocation flags, while the two scalars are
            // zeroed.
            publication_period.Initialize(allocatePointers, allocateMemory);
            samples_per_period = 0;
        }

        public void ToNative(TopicQueryDispatchQosPolicy sample, bool keysOnly = false)
        {
            // Convert.ToByte stores true as 1 and false as 0.
            enable = System.Convert.ToByte(sample.enable);
            // keysOnly is not forwarded; the duration is read from the sample in full.
            publication_period.ToNative(sample.publication_period, false);
            samples_per_period = sample.samples_per_period;
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure TopicQueryDispatchQosPolicy is mapped to
     * the native type TopicQueryDispatchQosPolicyUnmanaged.
     */
    internal class TopicQueryDispatchQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TopicQueryDispatchQosPolicy, TopicQueryDispatchQosPolicyUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * TopicQueryDispatchQosPolicySupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal TopicQueryDispatchQosPolicyPlugin()
            : base($"global::DDSMonitoring.TopicQueryDispatchQosPolicy", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic selects the type factory and is also passed to the Duration_t lookup, so
            // the nested type comes from the matching factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // publication_period reuses the Duration_t type from its support singleton, asked with
            // the same isPublic flag.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "enable",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<bool>(),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "publication_period",
                        Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "samples_per_period",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        2,
                        false, false, false)
            };
            // Appendable struct named DDSMonitoring::TopicQueryDispatchQosPolicy, tied to
            // TopicQueryDispatchQosPolicyUnmanaged by the type argument.
            return typeSupportFactory.CreateTypeWithAccessInfo<TopicQueryDispatchQosPolicyUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::TopicQueryDispatchQosPolicy")
                            .AddMembers(members));
        }
    }

    #endregion // TopicQueryDispatchQosPolicyPlugin
} // namespace DDSMonitoring.Implementation
