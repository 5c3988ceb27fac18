/*
 * Converts an element record between its managed class and a sequentially laid-out native struct,
 * and describes it as a mutable dynamic struct type with ten members. Three strings, Type, Code
 * and Pos, form the key: both conversions handle them first and return when keysOnly is set. The
 * other members are a required Value string, the optional strings Base, GOE and Penalty, an
 * optional nested Rank, and two required sequences of judge and extension entries. Initialize
 * prepares only the required parts, and Destroy frees optional parts first and frees the required
 * strings only on a full destroy.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseElementUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseElement>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Type;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Code;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Pos;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Base;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString GOE;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Value;
        /// <summary>
        /// Rank is a managed optional holding a nested rank struct. The other optionals here are
        /// strings, converted through the optional string calls.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Rank;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Penalty;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Judges;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Details;

        /// <summary>
        /// Base, GOE and Penalty are freed on every call, and Rank, Judges and Details receive
        /// optionalsOnly. Type, Code, Pos and Value are freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Base.Destroy();
            GOE.Destroy();
            Rank.Destroy<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(optionalsOnly);
            Penalty.Destroy();
            Judges.Destroy<global::DradeZa.Feed.ServiceContract.BaseJudge, BaseJudgeUnmanaged>(optionalsOnly);
            Details.Destroy<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);

            if (optionalsOnly)
            {
                return;
            }

            Type.Destroy();
            Code.Destroy();
            Pos.Destroy();
            Value.Destroy();
        }

        /// <summary>
        /// Past the keysOnly return, Value is read as a required string and Base, GOE and Penalty
        /// through FromNativeOptional. The sequences go into the Judges and Details collections the
        /// sample already holds.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseElement sample, bool keysOnly = false)
        {
            sample.Type = Type.FromNative();
            sample.Code = Code.FromNative();
            sample.Pos = Pos.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Base = Base.FromNativeOptional();
            sample.GOE = GOE.FromNativeOptional();
            sample.Value = Value.FromNative();
            // The optional rank comes back through an out local, which is then stored on the
            // sample.
            global::DradeZa.Feed.ServiceContract.BaseRank tmpRank;
            Rank.FromNative<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(out tmpRank);
            sample.Rank = tmpRank;
            sample.Penalty = Penalty.FromNativeOptional();
            Judges.FromNative<global::DradeZa.Feed.ServiceContract.BaseJudge, BaseJudgeUnmanaged>(sample.Judges, false);
            Details.FromNative<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// Buffers are set up only for the required strings and the two sequences, with the bounds
        /// used elsewhere: Type and Code 20, Pos and Value 10. Base, GOE, Rank and Penalty are left
        /// as they are.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Type.Initialize(20, allocateMemory);
            Code.Initialize(20, allocateMemory);
            Pos.Initialize(10, allocateMemory);
            Value.Initialize(10, allocateMemory);
            Judges.Initialize<global::DradeZa.Feed.ServiceContract.BaseJudge, BaseJudgeUnmanaged>(0, int.MaxValue, allocateMemory);
            Details.Initialize<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        /// <summary>
        /// Each key string is null-checked right before it is written. A null Code, for example,
        /// throws ArgumentNullException after Type has already been converted. With keysOnly the
        /// method returns after Pos.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseElement sample, bool keysOnly = false)
        {
            if (sample.Type == null)
            {
                throw new global::System.ArgumentNullException("Type", "Non-optional string Type cannot be null.");
            }

            Type.ToNative(sample.Type, 20);

            if (sample.Code == null)
            {
                throw new global::System.ArgumentNullException("Code", "Non-optional string Code cannot be null.");
            }

            Code.ToNative(sample.Code, 20);

            if (sample.Pos == null)
            {
                throw new global::System.ArgumentNullException("Pos", "Non-optional string Pos cannot be null.");
            }

            Pos.ToNative(sample.Pos, 10);

            if (keysOnly)
            {
                return;
            }

            // Base and GOE are converted before Value is checked, so a null Value throws after
            // these two optional strings are already written. In keysOnly mode Value is never
            // checked.
            Base.ToNativeOptional(sample.Base, 10);
            GOE.ToNativeOptional(sample.GOE, 10);

            if (sample.Value == null)
            {
                throw new global::System.ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }

            Value.ToNative(sample.Value, 10);
            // Rank, Penalty and both sequences are passed on without a null check here, so their
            // handling rests with the optional and sequence conversions.
            Rank.ToNative<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(sample.Rank);
            Penalty.ToNativeOptional(sample.Penalty, 10);
            Judges.ToNative<global::DradeZa.Feed.ServiceContract.BaseJudge, BaseJudgeUnmanaged>(sample.Judges, false);
            Details.ToNative<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    internal class BaseElementPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.BaseElement, BaseElementUnmanaged>
    {
        internal BaseElementPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseElement", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Builds ten members with ids 0 to 9 in the struct's field order, taking the nested rank,
        /// judge and extension types from their support classes with the same isPublic. The middle
        /// trailing flag is set on Type, Code and Pos, the members converted before the keysOnly
        /// return. The last flag marks Base, GOE, Rank and Penalty, the members held in optional
        /// wrappers.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The string bounds here must agree with those in Initialize and ToNative. The
            // 2147483647 sequence bound equals the int.MaxValue passed for Judges and Details in
            // Initialize.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
            {
            new Renlarex.Types.Dynamic.StructMember(
                "Type",
                factory.CreateString(20),
                0,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Code",
                factory.CreateString(20),
                1,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Pos",
                factory.CreateString(10),
                2,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Base",
                factory.CreateString(10),
                3,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "GOE",
                factory.CreateString(10),
                4,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Value",
                factory.CreateString(10),
                5,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Rank",
                global::DradeZa.Feed.ServiceContract.BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic),
                6,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Penalty",
                factory.CreateString(10),
                7,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Judges",
                typeSupportFactory.CreateSequenceWithAccessInfo(factory, global::DradeZa.Feed.ServiceContract.BaseJudgeSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647),
                8,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Details",
                typeSupportFactory.CreateSequenceWithAccessInfo(factory, global::DradeZa.Feed.ServiceContract.BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647),
                9,
                false,
                false,
                false)
            };
            // Mutable extensibility identifies members by id. The :: scoped name is the IDL form
            // of the managed type name passed to the plugin constructor.
            Renlarex.Types.Dynamic.DynamicType returnType =
                 typeSupportFactory.CreateTypeWithAccessInfo<BaseElementUnmanaged>(
                        factory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                            .WithName("DradeZa::Feed::ServiceContract::BaseElement")
                            .AddMembers(structMembers));
            return returnType;
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
