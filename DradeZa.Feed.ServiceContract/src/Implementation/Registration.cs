/*
 * Converts a Registration sample between its managed form and a fixed native layout, and describes
 * that layout as a dynamic struct type. RegistrationUnmanaged holds one native field per member.
 * ToNative fills it from a sample, FromNative copies it back, Initialize prepares the required
 * strings and the sequence, and Destroy releases them. RegistrationPlugin builds the matching
 * 18-member type in CreateDynamicType, where each string bound equals the length that ToNative
 * passes for that field. Both conversions handle the two key strings first, so a keysOnly call
 * stops right after them.
 */
using System;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.Utility;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Types.NativeInterface;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Native representation of <see cref="Registration"/> .
    /// </summary>
    public struct RegistrationUnmanaged : INativeTopicType<Registration>
    {


        /// <summary>
        /// Nested native structs for the shared header parts. Every method here forwards its own
        /// flag to their matching method rather than handling their contents itself.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Key strings. They are the only members converted when keysOnly is true, and the only
        /// ones with the key flag set in CreateDynamicType.
        /// </summary>
        private NativeString TournamentNodeId;
        private NativeString ParticipantId;
        private RegistrationTypeKind Type;
        /// <summary>
        /// Bib and the other strings converted through ToNativeOptional and FromNativeOptional are
        /// the members flagged optional in CreateDynamicType; Initialize gives them no capacity.
        /// </summary>
        private NativeString Bib;
        private NativeString RegistrationRoleId;
        private NativeString RegistrationRoleModifier;
        private NativeString Role;
        private NativeString Position;
        private NativeString PositionGroup;
        private RegistrationStatusKind Status;
        private NativeString Class;
        private NativeString Rank;
        private NativeString AgeClass;
        private int Order;
        /// <summary>
        /// Native sequence of BaseExtensionUnmanaged elements that mirrors the managed Details
        /// collection, bounded by int.MaxValue.
        /// </summary>
        private NativeSeq Details;
        /// <summary>
        /// Frees native memory in two tiers. The nested structs, the optional strings and Details
        /// are handled on every call, while the three required strings are freed only when
        /// optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Bib.Destroy();
            RegistrationRoleModifier.Destroy();
            Role.Destroy();
            Position.Destroy();
            PositionGroup.Destroy();
            Class.Destroy();
            Rank.Destroy();
            AgeClass.Destroy();
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            // With optionalsOnly set the method returns here, so TournamentNodeId, ParticipantId
            // and RegistrationRoleId keep their buffers.
            if (optionalsOnly)
            {
                return;
            }
            TournamentNodeId.Destroy();
            ParticipantId.Destroy();
            RegistrationRoleId.Destroy();
        }
        /// <summary>
        /// Copies the native values into an existing sample. It writes into the sample's own
        /// Source, StfTime, TimeCode and Details objects and never assigns new ones to those
        /// members.
        /// </summary>
        public void FromNative(Registration sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.ParticipantId = ParticipantId.FromNative();
            // A key-only read fills just the two key strings and leaves every other member of the
            // sample unchanged.
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Type = Type;
            sample.Bib = Bib.FromNativeOptional();
            sample.RegistrationRoleId = RegistrationRoleId.FromNative();
            sample.RegistrationRoleModifier = RegistrationRoleModifier.FromNativeOptional();
            sample.Role = Role.FromNativeOptional();
            sample.Position = Position.FromNativeOptional();
            sample.PositionGroup = PositionGroup.FromNativeOptional();
            sample.Status = Status;
            sample.Class = Class.FromNativeOptional();
            sample.Rank = Rank.FromNativeOptional();
            sample.AgeClass = AgeClass.FromNativeOptional();
            sample.Order = Order;
            // The literal false here equals keysOnly, because a true keysOnly has already returned
            // above.
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
        /// <summary>
        /// Prepares a fresh struct. It initializes the nested structs, gives the three required
        /// strings capacity, sets both enums to UNDEFINED and Order to 0, and sets up Details with
        /// 0 and int.MaxValue.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // These capacities equal the bounds passed to ToNative and to factory.CreateString for
            // the same fields: 80 for TournamentNodeId and 40 for the two other ids.
            TournamentNodeId.Initialize(80, allocateMemory);
            ParticipantId.Initialize(40, allocateMemory);
            Type = RegistrationTypeKind.UNDEFINED;
            RegistrationRoleId.Initialize(40, allocateMemory);
            Status = RegistrationStatusKind.UNDEFINED;
            Order = 0;
            // int.MaxValue is the same limit as the 2147483647U sequence bound in
            // CreateDynamicType.
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }
        /// <summary>
        /// Fills the native fields from a sample and checks each required string for null just
        /// before writing it. The optional strings have no such check.
        /// </summary>
        public void ToNative(Registration sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            // The keys are written before anything else, so when a later null check throws, the
            // fields already written keep their new values. For example, a null RegistrationRoleId
            // throws only after both keys and the Source, StfTime and TimeCode structs have been
            // filled.
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(sample.ParticipantId, 40);
            // With keysOnly true, only TournamentNodeId (bound 80) and ParticipantId (bound 40)
            // are converted, and every other native field keeps what it held before.
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Type = sample.Type;
            // Each length repeats the CreateString bound of the same member: 10 for Bib and Rank,
            // 20 for Class and AgeClass, 40 for Role, Position and PositionGroup, and 80 for
            // RegistrationRoleModifier.
            Bib.ToNativeOptional(sample.Bib, 10);
            if (sample.RegistrationRoleId == null)
            {
                throw new ArgumentNullException("RegistrationRoleId", "Non-optional string RegistrationRoleId cannot be null.");
            }
            RegistrationRoleId.ToNative(sample.RegistrationRoleId, 40);
            RegistrationRoleModifier.ToNativeOptional(sample.RegistrationRoleModifier, 80);
            Role.ToNativeOptional(sample.Role, 40);
            Position.ToNativeOptional(sample.Position, 40);
            PositionGroup.ToNativeOptional(sample.PositionGroup, 40);
            Status = sample.Status;
            Class.ToNativeOptional(sample.Class, 20);
            Rank.ToNativeOptional(sample.Rank, 10);
            AgeClass.ToNativeOptional(sample.AgeClass, 20);
            Order = sample.Order;
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    /// <summary>
    /// Pairs Registration with RegistrationUnmanaged and hands the base plugin the type description
    /// from CreateDynamicType.
    /// </summary>
    internal class RegistrationPlugin : InterpretedTypePlugin<Registration, RegistrationUnmanaged>
    {

        /// <summary>
        /// The base type is built with isPublic false, so every nested type is also requested
        /// through the non-public factory path.
        /// </summary>
        internal RegistrationPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Registration", true, CreateDynamicType(false)) { }
        /// <summary>
        /// Builds an extensible struct named with :: separators whose members, numbered 0 to 17 in
        /// declaration order, describe the same fields as RegistrationUnmanaged. isPublic selects
        /// the factory and is forwarded to every nested support type, so one call yields a type
        /// tree from a single factory choice.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // In each StructMember the fifth flag is true only for TournamentNodeId and
            // ParticipantId, the keys that ToNative converts first. The sixth flag is true only
            // for the strings converted with the Optional calls.
            StructMember[] _Members = new StructMember[18]{
                new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new StructMember("TournamentNodeId", factory.CreateString(80u), 3, false, true, false), 
                new StructMember("ParticipantId", factory.CreateString(40u), 4, false, true, false), 
                new StructMember("Type", RegistrationTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false), 
                new StructMember("Bib", factory.CreateString(10u), 6, false, false, true), 
                new StructMember("RegistrationRoleId", factory.CreateString(40u), 7, false, false, false), 
                new StructMember("RegistrationRoleModifier", factory.CreateString(80u), 8, false, false, true), 
                new StructMember("Role", factory.CreateString(40u), 9, false, false, true), 
                new StructMember("Position", factory.CreateString(40u), 10, false, false, true), 
                new StructMember("PositionGroup", factory.CreateString(40u), 11, false, false, true), 
                new StructMember("Status", RegistrationStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, false), 
                new StructMember("Class", factory.CreateString(20u), 13, false, false, true), 
                new StructMember("Rank", factory.CreateString(10u), 14, false, false, true), 
                new StructMember("AgeClass", factory.CreateString(20u), 15, false, false, true), 
                new StructMember("Order", factory.GetPrimitiveType<int>(), 16, false, false, false), 
                new StructMember("Details", tsf.CreateSequenceWithAccessInfo(factory,BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),2147483647U), 17, false, false, false), 
                };
            // CreateTypeWithAccessInfo binds the built struct to RegistrationUnmanaged, so this
            // member list and the struct's fields describe the same data.
            DynamicType returnedType = tsf.CreateTypeWithAccessInfo<RegistrationUnmanaged>
                (factory.BuildStruct().WithExtensibility(ExtensibilityKind.Extensible).WithName("DradeZa::Feed::ServiceContract::Registration").AddMembers(_Members));
            return returnedType;
        }
    }

}
