/*
 * Converts ProductVersion_t, a set of four character members, between its managed form and a
 * native struct that holds each character in one byte, and describes it as an appendable dynamic
 * struct. ToNative turns each managed character into a single byte with NativeChar.ToUtf8,
 * FromNative turns each byte back with NativeChar.FromUtf8, and Initialize sets all four bytes to
 * zero. No member owns native storage, so Destroy has nothing to free.
 */
namespace DDSMonitoring.Implementation
{
    #region ProductVersion_tPlugin

    /**
     * The native type for structure ProductVersion_t
     */
    unsafe public struct ProductVersion_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<ProductVersion_t>
    {
        /// <summary>
        /// One byte per character member, in the same order as member IDs 0 to 3 of the dynamic
        /// type.
        /// </summary>
        private byte  major;
        private byte  minor;
        private byte  release;
        private byte  revision;

        /// <summary>
        /// All four fields are plain bytes held inline, so there is nothing to release for either
        /// value of optionalsOnly.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(ProductVersion_t sample, bool
            keysOnly = false)
        {
            // Each byte becomes a managed char again through NativeChar.FromUtf8; the four
            // conversions are independent of one another, so their order does not matter.
            sample.major = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.FromUtf8(major);
            sample.minor = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.FromUtf8(minor);
            sample.release = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.FromUtf8(release);
            sample.revision = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.FromUtf8(revision);
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            // Every byte is zeroed, whichever allocation flags are passed.
            major = 0;
            minor = 0;
            release = 0;
            revision = 0;
        }

        public void ToNative(ProductVersion_t sample, bool keysOnly = false)
        {
            // Each managed char is stored as the single byte that NativeChar.ToUtf8 returns, so
            // the native struct stays four bytes long; keysOnly has no effect.
            major = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.ToUtf8(sample.major);
            minor = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.ToUtf8(sample.minor);
            release = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.ToUtf8(sample.release);
            revision = Renlarex.Dds.NativeInterface.TypePlugin.NativeChar.ToUtf8(sample.revision);
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure ProductVersion_t is mapped to
     * the native type ProductVersion_tUnmanaged.
     */
    internal class ProductVersion_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<ProductVersion_t, ProductVersion_tUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * ProductVersion_tSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal ProductVersion_tPlugin()
            : base($"global::DDSMonitoring.ProductVersion_t", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic selects the type factory that supplies the char primitive for all four
            // members.
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The members are declared as char primitives while the native fields are single
            // bytes; the NativeChar conversions in ToNative and FromNative bridge the two when
            // copying.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "major",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<char>(),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "minor",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<char>(),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "release",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<char>(),
                        2,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "revision",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<char>(),
                        3,
                        false, false, false)
            };
            // Appendable struct named DDSMonitoring::ProductVersion_t, tied to
            // ProductVersion_tUnmanaged by the type argument.
            return typeSupportFactory.CreateTypeWithAccessInfo<ProductVersion_tUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::ProductVersion_t")
                            .AddMembers(members));
        }
    }

    #endregion // ProductVersion_tPlugin
} // namespace DDSMonitoring.Implementation
