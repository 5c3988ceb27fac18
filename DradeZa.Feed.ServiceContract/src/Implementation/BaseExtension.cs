/*
 * Converts an extension entry, the element type of the Details sequences in the result and element
 * records, between its managed class and a sequentially laid-out native struct. It also describes
 * the entry as a mutable dynamic struct type with sixteen members. Four strings, Type, Code, Pos
 * and Unit, form the key and are converted before the keysOnly return. Value is the only other
 * required member; the remaining eleven are optional, using string wrappers, a managed optional
 * for the nested Rank and unmanaged optionals for two booleans. Initialize sets up only the
 * required strings, and Destroy frees the optionals before the required strings.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// Field order follows member ids 0 to 15 in CreateDynamicType, and sequential layout keeps
    /// that order, so the two lists change together.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseExtensionUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseExtension>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Type;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Code;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Pos;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Unit;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Value;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Value2;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString IRM;
        /// <summary>
        /// Rank is a managed optional holding a nested rank struct, converted through an out local
        /// in FromNative.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeManagedOptional Rank;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Difference;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Speed;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Move;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Penalty;
        /// <summary>
        /// IsDiscarded and IsChecked are unmanaged optionals read and written with bool as the type
        /// argument. This matches the bool primitive members in the dynamic type.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedOptional IsDiscarded;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Arrive;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedOptional IsChecked;
        /// <summary>
        /// ParticipantId is an optional 40-character string here, whereas the detailed-result
        /// record holds it as a required key.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ParticipantId;

        /// <summary>
        /// All eleven optional members are released on every call, with Rank, IsDiscarded and
        /// IsChecked receiving optionalsOnly. Type, Code, Pos, Unit and Value are freed only on a
        /// full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Value2.Destroy();
            IRM.Destroy();
            Rank.Destroy<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(optionalsOnly);
            Difference.Destroy();
            Speed.Destroy();
            Move.Destroy();
            Penalty.Destroy();
            IsDiscarded.Destroy(optionalsOnly);
            Arrive.Destroy();
            IsChecked.Destroy(optionalsOnly);
            ParticipantId.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            Type.Destroy();
            Code.Destroy();
            Pos.Destroy();
            Unit.Destroy();
            Value.Destroy();
        }

        /// <summary>
        /// Key strings Type, Code, Pos and Unit are read before the keysOnly return. The rest
        /// follow member order: Value as a required string and the others through their optional
        /// accessors.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseExtension sample, bool keysOnly = false)
        {
            sample.Type = Type.FromNative();
            sample.Code = Code.FromNative();
            sample.Pos = Pos.FromNative();
            sample.Unit = Unit.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Value = Value.FromNative();
            sample.Value2 = Value2.FromNativeOptional();
            sample.IRM = IRM.FromNativeOptional();
            global::DradeZa.Feed.ServiceContract.BaseRank tmpRank;
            Rank.FromNative<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(out tmpRank);
            sample.Rank = tmpRank;
            sample.Difference = Difference.FromNativeOptional();
            sample.Speed = Speed.FromNativeOptional();
            sample.Move = Move.FromNativeOptional();
            sample.Penalty = Penalty.FromNativeOptional();
            sample.IsDiscarded = IsDiscarded.FromNative<bool>();
            sample.Arrive = Arrive.FromNativeOptional();
            sample.IsChecked = IsChecked.FromNative<bool>();
            sample.ParticipantId = ParticipantId.FromNativeOptional();
        }

        /// <summary>
        /// Only the five required strings get buffers, with bounds 20, 20, 10, 6 and 500 matching
        /// ToNative and the dynamic type. None of the eleven optional members are set up here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Type.Initialize(20, allocateMemory);
            Code.Initialize(20, allocateMemory);
            Pos.Initialize(10, allocateMemory);
            Unit.Initialize(6, allocateMemory);
            Value.Initialize(500, allocateMemory);
        }

        /// <summary>
        /// Each key string is null-checked right before it is written. A null Unit therefore throws
        /// ArgumentNullException after Type, Code and Pos are already converted. With keysOnly the
        /// method returns after Unit.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseExtension sample, bool keysOnly = false)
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

            if (sample.Unit == null)
            {
                throw new global::System.ArgumentNullException("Unit", "Non-optional string Unit cannot be null.");
            }

            Unit.ToNative(sample.Unit, 6);

            if (keysOnly)
            {
                return;
            }

            // Value is the only required non-key member, and its check lies past the keysOnly
            // return, so a key-only write accepts a null Value.
            if (sample.Value == null)
            {
                throw new global::System.ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }

            Value.ToNative(sample.Value, 500);
            // Optional bounds vary by member, each equal to its CreateDynamicType string length:
            // Value2 500, IRM 5, Difference 12, ParticipantId 40, and Speed, Move, Penalty and
            // Arrive 10.
            Value2.ToNativeOptional(sample.Value2, 500);
            IRM.ToNativeOptional(sample.IRM, 5);
            Rank.ToNative<global::DradeZa.Feed.ServiceContract.BaseRank, BaseRankUnmanaged>(sample.Rank);
            Difference.ToNativeOptional(sample.Difference, 12);
            Speed.ToNativeOptional(sample.Speed, 10);
            Move.ToNativeOptional(sample.Move, 10);
            Penalty.ToNativeOptional(sample.Penalty, 10);
            IsDiscarded.ToNative<bool>(sample.IsDiscarded);
            Arrive.ToNativeOptional(sample.Arrive, 10);
            IsChecked.ToNative<bool>(sample.IsChecked);
            ParticipantId.ToNativeOptional(sample.ParticipantId, 40);
        }
    }

    internal class BaseExtensionPlugin :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.BaseExtension, BaseExtensionUnmanaged>
    {
        internal BaseExtensionPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseExtension", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Builds sixteen members with ids 0 to 15. The middle trailing flag marks Type, Code, Pos
        /// and Unit, the members converted before the keysOnly return. The last flag marks the
        /// eleven members held in optional wrappers, and Value carries neither.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // IsDiscarded and IsChecked are described as bool primitives from the factory. Rank's
            // type comes from its support class with the same isPublic as the factory.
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
                "Unit",
                factory.CreateString(6),
                3,
                false,
                true,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Value",
                factory.CreateString(500),
                4,
                false,
                false,
                false),
            new Renlarex.Types.Dynamic.StructMember(
                "Value2",
                factory.CreateString(500),
                5,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "IRM",
                factory.CreateString(5),
                6,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Rank",
                global::DradeZa.Feed.ServiceContract.BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic),
                7,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Difference",
                factory.CreateString(12),
                8,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Speed",
                factory.CreateString(10),
                9,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Move",
                factory.CreateString(10),
                10,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Penalty",
                factory.CreateString(10),
                11,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "IsDiscarded",
                factory.GetPrimitiveType<bool>(),
                12,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "Arrive",
                factory.CreateString(10),
                13,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "IsChecked",
                factory.GetPrimitiveType<bool>(),
                14,
                false,
                false,
                true),
            new Renlarex.Types.Dynamic.StructMember(
                "ParticipantId",
                factory.CreateString(40),
                15,
                false,
                false,
                true)
            };
            // The struct type argument ties this description to BaseExtensionUnmanaged, and
            // mutable extensibility identifies the sixteen members by id.
            Renlarex.Types.Dynamic.DynamicType returnType =
                 typeSupportFactory.CreateTypeWithAccessInfo<BaseExtensionUnmanaged>(
                        factory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                            .WithName("DradeZa::Feed::ServiceContract::BaseExtension")
                            .AddMembers(structMembers));
            return returnType;
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
