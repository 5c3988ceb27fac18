/*
 * Converts TournamentNode samples between managed objects and a native mirror, and describes their
 * type to the middleware. The struct embeds the unmanaged forms of BaseSource, StfTime,
 * QuamemexTimeCode and BaseFormattedName, and hands each its own conversion. Optional struct
 * members live in NativeManagedOptional slots, the optional int in a NativeUnmanagedOptional slot,
 * and optional strings in NativeString fields through the *Optional calls. TournamentNodeId is the
 * single key. ToNative and FromNative handle it first, so a key-only call touches nothing else.
 * The plugin builds a matching extensible, keyed type with ids 0 to 20 and an unbounded sequence
 * of BaseExtension details.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct TournamentNodeUnmanaged : INativeTopicType<TournamentNode>
    {
        /// <summary>
        /// Nested unmanaged structs convert themselves. The Initialize, Destroy, ToNative and
        /// FromNative calls here only forward the flags to them.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Key field, bounded at 80 characters in Initialize, ToNative and the dynamic type (id 3,
        /// isKey true).
        /// </summary>
        private NativeString TournamentNodeId;
        private TournamentNodeTypeKind Type;
        private TournamentNodeStatusKind Status;
        /// <summary>
        /// Optional members of struct type (ScheduledDate, ActualDate, Bracket, FormattedName) use
        /// NativeManagedOptional. Every call to them names both the managed and the unmanaged type.
        /// </summary>
        private NativeManagedOptional ScheduledDate;
        private NativeString StartCode;
        private NativeManagedOptional ActualDate;
        private NativeManagedOptional Bracket;
        private NativeString Code;
        /// <summary>
        /// Required string with a bound of 1 character, used the same way in Initialize, ToNative
        /// and CreateString(1).
        /// </summary>
        private NativeString Extra;
        private BaseFormattedNameUnmanaged Name;
        private NativeManagedOptional FormattedName;
        private BaseCompleteResultMedalKind Medal;
        private NativeString LeadIn;
        private NativeString Class;
        private NativeString FederationCode;
        private NativeString ResultSystemCode;
        /// <summary>
        /// The only optional primitive. It is read and written as an int through
        /// NativeUnmanagedOptional.
        /// </summary>
        private NativeUnmanagedOptional Attendance;
        /// <summary>
        /// Sequence of BaseExtension elements. Initialize gives it length 0 and a maximum of
        /// int.MaxValue, which matches the unbounded sequence in the dynamic type.
        /// </summary>
        private NativeSeq Details;

        /// <summary>
        /// Everything optional is released even when optionalsOnly is true. That covers the
        /// optional struct slots, Attendance, and the optional strings StartCode, Code, LeadIn,
        /// Class, FederationCode and ResultSystemCode. Nested structs and Details receive the flag
        /// and decide for themselves. Only a full destroy goes on to free the two required strings.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            ScheduledDate.Destroy<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                optionalsOnly);
            StartCode.Destroy();
            ActualDate.Destroy<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                optionalsOnly);
            Bracket.Destroy<BaseBracket, BaseBracketUnmanaged>(optionalsOnly);
            Code.Destroy();
            Name.Destroy(optionalsOnly);
            FormattedName.Destroy<BaseItemNamesList, BaseItemNamesListUnmanaged>(
                optionalsOnly);
            LeadIn.Destroy();
            Class.Destroy();
            FederationCode.Destroy();
            ResultSystemCode.Destroy();
            Attendance.Destroy(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            // Required strings are freed only on a full destroy. Their buffers were set up by
            // Initialize, so an optionals-only pass keeps them.
            TournamentNodeId.Destroy();
            Extra.Destroy();
        }

        /// <summary>
        /// The key is copied first so that a keysOnly call fills just TournamentNodeId and returns.
        /// Nested members and Details are filled into objects the sample already holds, so those
        /// objects must exist beforehand.
        /// </summary>
        public void FromNative(TournamentNode sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Type = Type;
            sample.Status = Status;
            BaseStartEndDate bseScheduledDate;
            // Optional struct members are read into a local through an out parameter and then
            // assigned to the sample, rather than filled in place like the required nested
            // members.
            ScheduledDate.FromNative<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                out bseScheduledDate);
            sample.ScheduledDate = bseScheduledDate;
            // Optional strings use FromNativeOptional. The required Extra below uses plain
            // FromNative.
            sample.StartCode = StartCode.FromNativeOptional();
            BaseStartEndDate bseActualDate;
            ActualDate.FromNative<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                out bseActualDate);
            sample.ActualDate = bseActualDate;
            BaseBracket bbBracket;
            Bracket.FromNative<BaseBracket, BaseBracketUnmanaged>(out bbBracket);
            sample.Bracket = bbBracket;
            sample.Code = Code.FromNativeOptional();
            sample.Extra = Extra.FromNative();
            Name.FromNative(sample.Name, keysOnly);
            BaseItemNamesList binFormattedName;
            FormattedName.FromNative<BaseItemNamesList, BaseItemNamesListUnmanaged>(
                out binFormattedName);
            sample.FormattedName = binFormattedName;
            sample.Medal = Medal;
            sample.LeadIn = LeadIn.FromNativeOptional();
            sample.Class = Class.FromNativeOptional();
            sample.FederationCode = FederationCode.FromNativeOptional();
            sample.ResultSystemCode = ResultSystemCode.FromNativeOptional();
            sample.Attendance = Attendance.FromNative<int>();
            // Details is always converted in full (keysOnly false), because it is only reached
            // after the key-only return above.
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                keysOnly: false);
        }

        /// <summary>
        /// Only required members are set up here. The optional slots and optional strings are left
        /// as they are and are handled only by ToNative. Enums start at UNDEFINED, the key buffer
        /// holds 80 characters, and Extra holds 1.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            Type = TournamentNodeTypeKind.UNDEFINED;
            Status = TournamentNodeStatusKind.UNDEFINED;
            Extra.Initialize(1, allocateMemory);
            Name.Initialize(allocatePointers, allocateMemory);
            Medal = BaseCompleteResultMedalKind.UNDEFINED;
            // An empty sequence with an upper bound of int.MaxValue, and therefore effectively
            // unbounded.
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        /// <summary>
        /// A null key throws before anything is written. A keysOnly call stops once the key is
        /// copied. For a full call, any members converted before a later failure, such as a null
        /// Extra, have already been updated.
        /// </summary>
        public void ToNative(TournamentNode sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException(
                    "TournamentNodeId",
                    "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Type = sample.Type;
            Status = sample.Status;
            ScheduledDate.ToNative<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                sample.ScheduledDate);
            // Each optional string is written with its own bound: StartCode 10, Code 20, LeadIn
            // 10, Class 10, FederationCode 32 and ResultSystemCode 34. These equal the
            // CreateString sizes in CreateDynamicType and must change together with them.
            StartCode.ToNativeOptional(sample.StartCode, 10);
            ActualDate.ToNative<BaseStartEndDate, BaseStartEndDateUnmanaged>(
                sample.ActualDate);
            Bracket.ToNative<BaseBracket, BaseBracketUnmanaged>(sample.Bracket);
            Code.ToNativeOptional(sample.Code, 20);
            // Extra is required, so null throws. By this point the key, the nested members, the
            // enums, the optional dates, Bracket and the optional strings StartCode and Code have
            // already been converted.
            if (sample.Extra == null)
            {
                throw new ArgumentNullException(
                    "Extra",
                    "Non-optional string Extra cannot be null.");
            }
            Extra.ToNative(sample.Extra, 1);
            Name.ToNative(sample.Name, keysOnly);
            FormattedName.ToNative<
                BaseItemNamesList,
                BaseItemNamesListUnmanaged>(sample.FormattedName);
            Medal = sample.Medal;
            LeadIn.ToNativeOptional(sample.LeadIn, 10);
            Class.ToNativeOptional(sample.Class, 10);
            FederationCode.ToNativeOptional(sample.FederationCode, 32);
            ResultSystemCode.ToNativeOptional(sample.ResultSystemCode, 34);
            Attendance.ToNative<int>(sample.Attendance);
            // Details is always written in full, since key-only calls returned earlier.
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                keysOnly: false);
        }
    } // struct TournamentNodeUnmanaged
} // namespace DradeZa.Feed.ServiceContract.Implementation
namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Registers TournamentNode as a keyed type under its fully qualified managed name, and builds
    /// its description with the non-public factory.
    /// </summary>
    class TournamentNodePlugin : InterpretedTypePlugin<TournamentNode, TournamentNodeUnmanaged>
    {
        internal TournamentNodePlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.TournamentNode",
            isKeyed: true,
            type: CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Nested and enum member types come from their Support singletons with the same isPublic
        /// flag, so the whole description is built with a single factory choice.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var dtf = Renlarex.Dds.Core.ServiceEnvironment
                    .Instance
                    .Internal
                    .GetTypeFactory(isPublic);
            var tsf = Renlarex.Dds.Core.ServiceEnvironment
                    .Instance
                    .Internal
                    .TypeSupportFactory;
            // The ids run 0 to 20 in field order. isOptional here must agree with the optional
            // handling in the struct, and isKey is true only for TournamentNodeId.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "Source",
                    type: BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "StfTime",
                    type: StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeCode",
                    type: QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TournamentNodeId",
                    type: dtf.CreateString((uint)80),
                    id: 3,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Type",
                    type: TournamentNodeTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Status",
                    type: TournamentNodeStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "ScheduledDate",
                    type: BaseStartEndDateSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 6,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "StartCode",
                    type: dtf.CreateString((uint)10),
                    id: 7,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "ActualDate",
                    type: BaseStartEndDateSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Bracket",
                    type: BaseBracketSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 9,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Code",
                    type: dtf.CreateString((uint)20),
                    id: 10,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Extra",
                    type: dtf.CreateString((uint)1),
                    id: 11,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Name",
                    type: BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 12,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "FormattedName",
                    type: BaseItemNamesListSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 13,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Medal",
                    type: BaseCompleteResultMedalKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 14,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "LeadIn",
                    type: dtf.CreateString((uint)10),
                    id: 15,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Class",
                    type: dtf.CreateString((uint)10),
                    id: 16,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "FederationCode",
                    type: dtf.CreateString((uint)32),
                    id: 17,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "ResultSystemCode",
                    type: dtf.CreateString((uint)34),
                    id: 18,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Attendance",
                    type: dtf.GetPrimitiveType<int>(),
                    id: 19,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Details",
                    type: tsf.CreateSequenceWithAccessInfo(
                    dtf,
                    BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                    int.MaxValue),
                    id: 20,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            // Builds the extensible struct with the scoped name and attaches access info for
            // TournamentNodeUnmanaged.
            var type = tsf.CreateTypeWithAccessInfo<TournamentNodeUnmanaged>(
                dtf.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::TournamentNode")
                .AddMembers(members));
            return type;
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation
