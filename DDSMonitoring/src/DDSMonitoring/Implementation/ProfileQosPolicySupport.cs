/*
 * Converts ProfileQosPolicy between managed and native form and describes it as an appendable
 * dynamic struct. Three members are native string sequences with fixed bounds, and three are flags
 * held as single bytes. ToNative and FromNative copy them in field order, turning each flag into 0
 * or 1 on the way in and any nonzero byte into true on the way out. Initialize sizes the sequences
 * and Destroy frees them, and the plugin repeats the same bounds in its dynamic type: 256 strings
 * per sequence and 2000 or 255 characters per string.
 */
namespace DDSMonitoring.Implementation
{
    #region ProfileQosPolicyPlugin

    /**
     * The native type for structure ProfileQosPolicy
     */
    unsafe public struct ProfileQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<ProfileQosPolicy>
    {
        /// <summary>
        /// Sequences of bounded strings: string_profile and string_profile_dtd allow 2000
        /// characters per string and url_profile 255, as Initialize, ToNative and the dynamic type
        /// all state.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq string_profile;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq url_profile;
        /// <summary>
        /// Flags stored as one byte each; ToNative writes 0 for false and 1 for true.
        /// </summary>
        private byte  ignore_user_profile;
        private byte  ignore_environment_profile;
        private byte  ignore_resource_profile;

        /// <summary>
        /// Last member, ID 5, after the three flags.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq string_profile_dtd;

        public void Destroy(bool optionalsOnly)
        {
            // A request to free optional members alone returns immediately, so only a full Destroy
            // frees the three string sequences; the byte flags never need freeing.
            if (optionalsOnly)
            {
                return;
            }

            // Each sequence's Destroy takes no argument here, so the whole sequence is released.
            string_profile.Destroy();
            url_profile.Destroy();
            string_profile_dtd.Destroy();
        }

        public void FromNative(ProfileQosPolicy sample, bool
            keysOnly = false)
        {
            // The string sequences fill the managed collections of the sample directly.
            string_profile.FromNative(sample.string_profile);
            url_profile.FromNative(sample.url_profile);
            // Convert.ToBoolean treats any nonzero byte as true, so a native value of 2 reads back
            // as true, and a later ToNative stores it as 1.
            sample.ignore_user_profile = System.Convert.ToBoolean(ignore_user_profile);
            sample.ignore_environment_profile = System.Convert.ToBoolean(ignore_environment_profile);
            sample.ignore_resource_profile = System.Convert.ToBoolean(ignore_resource_profile);
            string_profile_dtd.FromNative(sample.string_profile_dtd);
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            // Each sequence gets 256 twice plus its per-string bound: 2000 for string_profile, 255
            // for url_profile and 2000 for string_profile_dtd. allocateMemory is forwarded and
            // allocatePointers is not used.
            string_profile.Initialize(256, 256, 2000, allocateMemory);
            url_profile.Initialize(256, 256, 255, allocateMemory);
            // All three flags start at 0, which reads back as false.
            ignore_user_profile = 0;
            ignore_environment_profile = 0;
            ignore_resource_profile = 0;
            string_profile_dtd.Initialize(256, 256, 2000, allocateMemory);
        }

        public void ToNative(ProfileQosPolicy sample, bool keysOnly = false)
        {
            // The string bound is passed again on every copy and matches the value given in
            // Initialize and in CreateString: 2000 here, 255 for url_profile.
            string_profile.ToNative(sample.string_profile, 2000);
            url_profile.ToNative(sample.url_profile, 255);
            // Convert.ToByte maps true to 1 and false to 0.
            ignore_user_profile = System.Convert.ToByte(sample.ignore_user_profile);
            ignore_environment_profile = System.Convert.ToByte(sample.ignore_environment_profile);
            ignore_resource_profile = System.Convert.ToByte(sample.ignore_resource_profile);
            string_profile_dtd.ToNative(sample.string_profile_dtd, 2000);
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure ProfileQosPolicy is mapped to
     * the native type ProfileQosPolicyUnmanaged.
     */
    internal class ProfileQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<ProfileQosPolicy, ProfileQosPolicyUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * ProfileQosPolicySupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal ProfileQosPolicyPlugin()
            : base($"global::DDSMonitoring.ProfileQosPolicy", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic selects the type factory that creates the bounded string and bool types
            // below.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member IDs 0 to 5 follow the native field order; each sequence is bounded at 256
            // elements, and its element strings at 2000, 255 and 2000 characters, the same values
            // used when copying.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "string_profile",
                        (Renlarex.Types.Dynamic.DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo(
                            factory, 
                            (Renlarex.Types.Dynamic.DynamicType)factory.CreateString(2000), 
                            256),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "url_profile",
                        (Renlarex.Types.Dynamic.DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo(
                            factory, 
                            (Renlarex.Types.Dynamic.DynamicType)factory.CreateString(255), 
                            256),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "ignore_user_profile",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<bool>(),
                        2,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "ignore_environment_profile",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<bool>(),
                        3,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "ignore_resource_profile",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<bool>(),
                        4,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "string_profile_dtd",
                        (Renlarex.Types.Dynamic.DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo(
                            factory, 
                            (Renlarex.Types.Dynamic.DynamicType)factory.CreateString(2000), 
                            256),
                        5,
                        false, false, false)
            };
            // Appendable struct named DDSMonitoring::ProfileQosPolicy, tied to
            // ProfileQosPolicyUnmanaged by the type argument.
            return typeSupportFactory.CreateTypeWithAccessInfo<ProfileQosPolicyUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::ProfileQosPolicy")
                            .AddMembers(members));
        }
    }

    #endregion // ProfileQosPolicyPlugin
} // namespace DDSMonitoring.Implementation
