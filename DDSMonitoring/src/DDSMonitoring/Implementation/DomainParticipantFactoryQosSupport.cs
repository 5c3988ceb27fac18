/*
 * Maps the DomainParticipantFactoryQos value between its managed form and a native struct made of
 * three nested policy structs, and describes the same shape as a dynamic type. The unmanaged
 * struct converts nothing itself: Initialize, ToNative, FromNative and Destroy each hand the
 * matching member to the nested struct of the same name, in the fixed order entity_factory,
 * resource_limits, profile. The plugin class builds its dynamic type once in its constructor with
 * isPublic false, and each nested member type comes from that policy's support instance with the
 * same flag.
 */
namespace DDSMonitoring.Implementation
{
    #region DomainParticipantFactoryQosPlugin

    /**
     * The native type for structure DomainParticipantFactoryQos
     */
    unsafe public struct DomainParticipantFactoryQosUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DomainParticipantFactoryQos>
    {
        /// <summary>
        /// Nested native structs whose order here matches the member IDs 0, 1 and 2 given in
        /// CreateDynamicType.
        /// </summary>
        private EntityFactoryQosPolicyUnmanaged entity_factory;
        private SystemResourceLimitsQosPolicyUnmanaged resource_limits;
        private ProfileQosPolicyUnmanaged profile;

        public void Destroy(bool optionalsOnly)
        {
            // A call for optional members only returns at once and leaves the nested structs
            // untouched; past this check optionalsOnly is always false, so each nested Destroy
            // below is a full release.
            if (optionalsOnly)
            {
                return;
            }

            entity_factory.Destroy(optionalsOnly);
            resource_limits.Destroy(optionalsOnly);
            profile.Destroy(optionalsOnly);
        }

        public void FromNative(DomainParticipantFactoryQos sample, bool
            keysOnly = false)
        {
            // keysOnly is not passed on; each nested struct is always filled from the sample in
            // full, with false.
            entity_factory.FromNative(sample.entity_factory, false);
            resource_limits.FromNative(sample.resource_limits, false);
            profile.FromNative(sample.profile, false);
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            // Both allocation flags pass straight through, so each nested struct decides for
            // itself what to allocate.
            entity_factory.Initialize(allocatePointers, allocateMemory);
            resource_limits.Initialize(allocatePointers, allocateMemory);
            profile.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(DomainParticipantFactoryQos sample, bool keysOnly = false)
        {
            // As in FromNative, every nested member is copied in full whatever keysOnly says.
            entity_factory.ToNative(sample.entity_factory, false);
            resource_limits.ToNative(sample.resource_limits, false);
            profile.ToNative(sample.profile, false);
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure DomainParticipantFactoryQos is mapped to
     * the native type DomainParticipantFactoryQosUnmanaged.
     */
    internal class DomainParticipantFactoryQosPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DomainParticipantFactoryQos, DomainParticipantFactoryQosUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * DomainParticipantFactoryQosSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal DomainParticipantFactoryQosPlugin()
            : base($"global::DDSMonitoring.DomainParticipantFactoryQos", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The type factory depends on isPublic, while typeSupportFactory is read from the same
            // place for either value.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Each member takes its type from the nested policy's support singleton, asked with
            // the same isPublic flag, so the whole tree is built from one factory choice.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "entity_factory",
                        EntityFactoryQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "resource_limits",
                        SystemResourceLimitsQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "profile",
                        ProfileQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        false, false, false)
            };
            // The struct is built as Appendable under the scoped name
            // DDSMonitoring::DomainParticipantFactoryQos, and the type argument links this
            // description to DomainParticipantFactoryQosUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo<DomainParticipantFactoryQosUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::DomainParticipantFactoryQos")
                            .AddMembers(members));
        }
    }

    #endregion // DomainParticipantFactoryQosPlugin
} // namespace DDSMonitoring.Implementation
