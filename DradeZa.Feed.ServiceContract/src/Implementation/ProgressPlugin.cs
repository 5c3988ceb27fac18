/*
 * Converts Progress samples between managed objects and a native struct for the Renlarex DDS type
 * plugin, and describes that struct as a dynamic type. ProgressPlugin builds the type with
 * CreateDynamicType(false) and registers it as keyed. ProgressUnmanaged does the per-sample
 * Initialize, ToNative, FromNative and Destroy steps. The key TournamentNodeId is handled first in
 * both copy directions, so keysOnly calls stop right after it. Period is an optional string with
 * no length bound. The Progressions and Details sequences are both unbounded and are carried in
 * every non-key read and write.
 */
using System;

namespace DradeZa.Feed.ServiceContract.Implementation {
    /// <summary>
    /// Native mirror of Progress, keyed by TournamentNodeId, with an optional unbounded Period
    /// string and two unbounded sequences.
    /// </summary>
    public struct ProgressUnmanaged
        : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        Progress> {

        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Field order follows member indices 0 to 6 in CreateDynamicType.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString TournamentNodeId;
        /// <summary>
        /// Period is a plain NativeString, but it is handled through the optional calls
        /// FromNativeOptional and ToNativeOptional.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Period;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Progressions;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Details;
        /// <summary>
        /// Period is optional and is released on every call, like the sequences; only the key
        /// string waits for a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            // Period.Destroy takes no flag, so it runs on both kinds of call.
            Period.Destroy();
            // Both sequences receive the optionalsOnly flag, so their contents are released on
            // either kind of call.
            Progressions.Destroy<BaseCurrent, BaseCurrentUnmanaged>(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged> (optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            // Reached only on a full destroy, which is the only path that frees the key string.
            TournamentNodeId.Destroy();
        }
        /// <summary>
        /// A keysOnly read fills TournamentNodeId alone.
        /// </summary>
        public void FromNative(Progress sample, bool keysOnly = false) {
            // The key is overwritten even when keysOnly is true.
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            if (keysOnly) {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Period may come back null since it is read as optional.
            sample.Period = Period.FromNativeOptional();
            // Passing false reads each element in full into the sample's existing Progressions
            // list, and the same applies to Details below.
            Progressions.FromNative<BaseCurrent, BaseCurrentUnmanaged>(
                sample.Progressions, false);
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details, false);
        }
        /// <summary>
        /// Period is not initialized because it is optional; both sequences start empty with no
        /// upper bound.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // The bound of 80 equals the CreateString(80) bound for index 3 and the bound used in
            // ToNative.
            TournamentNodeId.Initialize(80, allocateMemory);
            // Each sequence starts at length 0, with int.MaxValue as its maximum length.
            Progressions.Initialize<BaseCurrent, BaseCurrentUnmanaged>
                (0, int.MaxValue, allocateMemory);
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>
                (0, int.MaxValue, allocateMemory);
        }
        /// <summary>
        /// Only the key is null-checked; Period may be null, and the sequences are written in full,
        /// not as keys.
        /// </summary>
        public void ToNative(Progress sample, bool keysOnly = false) {
            if (sample.TournamentNodeId == null) {
                throw new ArgumentNullException(
                    "TournamentNodeId",
                    "Non-optional string TournamentNodeId cannot be null.") ;
            }
            // For a keysOnly write, only the key is stored.
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (keysOnly) {
                return;
            }
            // keysOnly is always false at this point, so nested structs are written in full.
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Period has no length bound, int.MaxValue, matching the string type declared for it
            // in CreateDynamicType.
            Period.ToNativeOptional(sample.Period, int.MaxValue);
            // Passing false writes every element in full. The existing Details list is written the
            // same way below.
            Progressions.ToNative<BaseCurrent, BaseCurrentUnmanaged>(
                sample.Progressions, false);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details, false);
        }
    }
    
    /// <summary>
    /// Registers Progress with the interpreted plugin, using ProgressUnmanaged for native
    /// conversion.
    /// </summary>
    internal class ProgressPlugin
    : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
    Progress,
    ProgressUnmanaged> {
        /// <summary>
        /// isKeyed is true because TournamentNodeId is the member flagged as a key.
        /// </summary>
        internal ProgressPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.Progress",
            isKeyed: true,
            type: CreateDynamicType(false)){}
        
        /// <summary>
        /// Nested member types, including both sequence element types, are requested with the same
        /// isPublic value passed in here.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true) {

            Renlarex.Types.Dynamic.DynamicTypeFactory functorDynamicTypeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(
                    isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Period at index 4 is the only optional member and TournamentNodeId at index 3 the
            // only key; keep the indices matching the native struct order.
            Renlarex.Types.Dynamic.StructMember[] members = {
                new Renlarex.Types.Dynamic.StructMember (
                    "Source",
                    BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "StfTime",
                    StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "TimeCode",
                    QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "TournamentNodeId",
                    functorDynamicTypeFactory.CreateString((uint)80),
                    3, false, true, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Period",
                    functorDynamicTypeFactory.CreateString(int.MaxValue),
                    4, false, false, true),
                new Renlarex.Types.Dynamic.StructMember (
                    "Progressions",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        functorDynamicTypeFactory,
                        BaseCurrentSupport.Instance.GetDynamicTypeInternal(isPublic),
                        int.MaxValue),
                    5, false, false, false),
                new Renlarex.Types.Dynamic.StructMember (
                    "Details",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        functorDynamicTypeFactory,
                        BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                        int.MaxValue),
                    6, false, false, false)
            };

            // The struct is built as Appendable under its scoped name, and
            // CreateTypeWithAccessInfo links it to ProgressUnmanaged.
            Renlarex.Types.Dynamic.DynamicType result =
                typeSupportFactory.CreateTypeWithAccessInfo<
                ProgressUnmanaged>(
                    functorDynamicTypeFactory.
                    BuildStruct().
                    WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).
                    WithName("DradeZa::Feed::ServiceContract::Progress").
                    AddMembers(members));
            return result;
        }
    }
    
}
