/*
 * Converts an intermediate record between its managed class and a sequentially laid-out native
 * struct, and describes it as a mutable dynamic struct type. Code is the single key, handled first
 * and followed by the keysOnly return; Name, two flags and a sequence of specification entries
 * come after. The flags are bytes in the struct but bool on the managed side and in the dynamic
 * type, so both conversions translate them with Convert. The plugin class binds the struct to the
 * dynamic type built by CreateDynamicType.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseIntermediateUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseIntermediate>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Code;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Name;
        /// <summary>
        /// IsLast and IsNext are stored as single bytes and turned into bool only during
        /// conversion.
        /// </summary>
        private byte IsLast;
        private byte IsNext;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Specifications;

        /// <summary>
        /// The Specifications sequence receives optionalsOnly and is released on every call. Code
        /// and Name are freed only on a full destroy, and the byte flags need no freeing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Specifications.Destroy<global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications, BaseIntermediateSpecificationsUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            Code.Destroy();
            Name.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseIntermediate sample, bool keysOnly = false)
        {
            sample.Code = Code.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Name = Name.FromNative();
            // Convert.ToBoolean maps any nonzero byte to true, so a native value of 2 arrives as
            // true just like 1, and 0 arrives as false.
            sample.IsLast = global::System.Convert.ToBoolean( IsLast );
            sample.IsNext = global::System.Convert.ToBoolean( IsNext );
            Specifications.FromNative<global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications, BaseIntermediateSpecificationsUnmanaged>(sample.Specifications, false);
        }

        /// <summary>
        /// Code gets 10 characters and Name 40, the bounds used by ToNative and the dynamic type.
        /// Both flags start at 0, which reads back as false, and Specifications is set up with 0
        /// and int.MaxValue.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Code.Initialize(10, allocateMemory);
            Name.Initialize(40, allocateMemory);
            IsLast = 0;
            IsNext = 0;
            Specifications.Initialize<global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications, BaseIntermediateSpecificationsUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        /// <summary>
        /// Code is checked and written first. With keysOnly the method returns before Name is
        /// checked, so a key-only write accepts a null Name.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseIntermediate sample, bool keysOnly = false)
        {
            if (sample.Code == null)
            {
                throw new global::System.ArgumentNullException("Code", "Non-optional string Code cannot be null.");
            }

            Code.ToNative(sample.Code, 10);

            if (keysOnly)
            {
                return;
            }

            if (sample.Name == null)
            {
                throw new global::System.ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }

            Name.ToNative(sample.Name, 40);
            // Convert.ToByte turns true into 1 and false into 0, so this method only ever writes
            // those two values.
            IsLast = global::System.Convert.ToByte(sample.IsLast);
            IsNext = global::System.Convert.ToByte(sample.IsNext);
            Specifications.ToNative<global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications, BaseIntermediateSpecificationsUnmanaged>(sample.Specifications, false);
        }
    }

    internal class BaseIntermediatePlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.BaseIntermediate, BaseIntermediateUnmanaged>
    {
        internal BaseIntermediatePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseIntermediate", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Builds five members with ids 0 to 4, and only Code has the middle flag set. IsLast and
        /// IsNext are described as bool primitives although the struct holds them as bytes.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            Renlarex.Types.Dynamic.StructMember[] structMembers =
            {
            new Renlarex.Types.Dynamic.StructMember(
                "Code",
                factory.CreateString(10),
                0,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Name",
                factory.CreateString(40),
                1,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "IsLast",
                factory.GetPrimitiveType<bool>(),
                2,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "IsNext",
                factory.GetPrimitiveType<bool>(),
                3,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Specifications",
                typeSupportFactory.CreateSequenceWithAccessInfo(factory, global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecificationsSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647),
                4,
                false,
                false,
                false)
            };
            Renlarex.Types.Dynamic.DynamicType returnType =
                 typeSupportFactory.CreateTypeWithAccessInfo<BaseIntermediateUnmanaged>(
                        factory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                            .WithName("DradeZa::Feed::ServiceContract::BaseIntermediate")
                            .AddMembers(structMembers));
            return returnType;
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
