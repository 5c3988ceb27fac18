/*
 * Converts PlayByPlay samples between managed objects and a native struct for the Renlarex DDS
 * type plugin, and builds the dynamic type that describes them. PlayByPlayPlugin builds the type
 * with CreateDynamicType(false) and registers it as keyed. PlayByPlayUnmanaged initializes,
 * writes, reads and releases each sample. The key TournamentNodeId is bounded to 80 characters in
 * Initialize, ToNative and CreateString alike. The Actions sequence is unbounded.
 */
using System;

namespace DradeZa.Feed.ServiceContract.Implementation {
    /// <summary>
    /// Native mirror of PlayByPlay, keyed only by TournamentNodeId, with the actions carried as an
    /// unbounded sequence.
    /// </summary>
    public struct PlayByPlayUnmanaged
        : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<
        PlayByPlay> {

        /// <summary>
        /// Field order follows member indices 0 to 4 in CreateDynamicType.
        /// </summary>
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString TournamentNodeId;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Actions;
        /// <summary>
        /// The Actions sequence is released even when only optionals are destroyed; the key string
        /// survives until a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            // Every nested struct and the Actions sequence receive the optionalsOnly flag.
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Actions.Destroy<BaseAction, BaseActionUnmanaged> (optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            // The key string is freed only on a full destroy, which is the path where
            // optionalsOnly is false.
            TournamentNodeId.Destroy();
        }
        /// <summary>
        /// keysOnly stops after the key, so Actions is not refreshed on a key-only read.
        /// </summary>
        public void FromNative(PlayByPlay sample, bool keysOnly = false) {
            // The key is always overwritten, even on a keysOnly read.
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            if (keysOnly) {
                return;
            }
            // Source, StfTime and TimeCode are read into the objects the sample already holds.
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Passing false reads each BaseAction element in full into the sample's existing
            // Actions list.
            Actions.FromNative<BaseAction, BaseActionUnmanaged>(
                sample.Actions, false);
        }
        /// <summary>
        /// TournamentNodeId is bounded to 80 characters, and Actions starts empty with no maximum
        /// length.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // The bound of 80 equals the CreateString(80) bound for index 3.
            TournamentNodeId.Initialize(80, allocateMemory);
            Actions.Initialize<BaseAction, BaseActionUnmanaged>
                (0, int.MaxValue, allocateMemory);
        }
        /// <summary>
        /// The null check on the key runs before the keysOnly return, so every write needs a
        /// TournamentNodeId.
        /// </summary>
        public void ToNative(PlayByPlay sample, bool keysOnly = false) {
            if (sample.TournamentNodeId == null) {
                throw new ArgumentNullException(
                    "TournamentNodeId",
                    "Non-optional string TournamentNodeId cannot be null.") ;
            }
            // For a keysOnly write, this key is the only thing stored.
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (keysOnly) {
                return;
            }
            // keysOnly is always false here, so nested structs are written in full.
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Passing false writes each action in full rather than only its keys.
            Actions.ToNative<BaseAction, BaseActionUnmanaged>(
                sample.Actions, false);
        }
    }
    
    /// <summary>
    /// Registers PlayByPlay with the interpreted plugin, using PlayByPlayUnmanaged for native
    /// conversion.
    /// </summary>
    internal class PlayByPlayPlugin
    : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
    PlayByPlay,
    PlayByPlayUnmanaged> {
        /// <summary>
        /// isKeyed is true because TournamentNodeId is flagged as a key.
        /// </summary>
        internal PlayByPlayPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.PlayByPlay",
            isKeyed: true,
            type: CreateDynamicType(false)){}
        
        /// <summary>
        /// Nested types are requested from their support singletons with the same isPublic value.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType
        CreateDynamicType(bool isPublic = true) {

            Renlarex.Types.Dynamic.DynamicTypeFactory functorDynamicTypeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(
                    isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Index 3 is the key member; Actions at index 4 is last, so any new member must take
            // index 5 or later under Appendable extensibility.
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
                    "Actions",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        functorDynamicTypeFactory,
                        BaseActionSupport.Instance.GetDynamicTypeInternal(isPublic),
                        int.MaxValue),
                    4, false, false, false)
            };

            // The struct is built as Appendable under its scoped name and is linked to the
            // PlayByPlayUnmanaged layout.
            Renlarex.Types.Dynamic.DynamicType result =
                typeSupportFactory.CreateTypeWithAccessInfo<
                PlayByPlayUnmanaged>(
                    functorDynamicTypeFactory.
                    BuildStruct().
                    WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).
                    WithName("DradeZa::Feed::ServiceContract::PlayByPlay").
                    AddMembers(members));
            return result;
        }
    }
    
}
