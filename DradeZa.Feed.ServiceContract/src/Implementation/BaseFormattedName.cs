/*
 * Converts a formatted name, made of one required Name and optional ShortName and LongName,
 * between its managed class and a native struct. It also describes it as a mutable dynamic struct
 * type with no key members. Since no member is a key, both conversions ignore keysOnly and copy
 * all three strings.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseFormattedNameUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseFormattedName>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ShortName;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Name;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString LongName;

        /// <summary>
        /// ShortName and LongName are freed on every call. Name, the only required string, is freed
        /// only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            ShortName.Destroy();
            LongName.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            Name.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseFormattedName sample, bool keysOnly = false)
        {
            sample.ShortName = ShortName.FromNativeOptional();
            sample.Name = Name.FromNative();
            sample.LongName = LongName.FromNativeOptional();
        }

        /// <summary>
        /// Only Name gets a buffer, with the 160-character bound shared by ToNative and the dynamic
        /// type. The optional names are left as they are.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Name.Initialize(160, allocateMemory);
        }

        /// <summary>
        /// ShortName is written before Name is checked, so a null Name throws ArgumentNullException
        /// after the 80-character ShortName is already converted.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseFormattedName sample, bool keysOnly = false)
        {
            ShortName.ToNativeOptional(sample.ShortName, 80);

            if (sample.Name == null)
            {
                throw new global::System.ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }

            Name.ToNative(sample.Name, 160);
            LongName.ToNativeOptional(sample.LongName, 160);
        }
    }

    internal class BaseFormattedNamePlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.BaseFormattedName, BaseFormattedNameUnmanaged>
    {
        /// <summary>
        /// Passes false where the plugins of the keyed types here pass true, in line with this type
        /// having no key members.
        /// </summary>
        internal BaseFormattedNamePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseFormattedName", false, CreateDynamicType(false)) { }
        /// <summary>
        /// Builds three members with ids 0 to 2. ShortName and LongName carry the last flag, like
        /// the other optional members here, and none has the middle flag that marks keys elsewhere.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            Renlarex.Types.Dynamic.StructMember[] structMembers =
            {
            new Renlarex.Types.Dynamic.StructMember(
                "ShortName",
                factory.CreateString(80),
                0,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Name",
                factory.CreateString(160),
                1,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "LongName",
                factory.CreateString(160),
                2,
                false,
                false,
                true)
            };
            Renlarex.Types.Dynamic.DynamicType returnType =
                 typeSupportFactory.CreateTypeWithAccessInfo<BaseFormattedNameUnmanaged>(
                        factory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                            .WithName("DradeZa::Feed::ServiceContract::BaseFormattedName")
                            .AddMembers(structMembers));
            return returnType;
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
