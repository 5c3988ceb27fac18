/*
 * Converts the managed Time sample to and from a native struct and describes its layout to the
 * type system. The struct has four keys: TournamentNodeId, ParticipantId, an Int32 ItemId and
 * TypeId. It also has two optional nested structs and two optional strings. TimePlugin builds the
 * description once, at construction. TimeUnmanaged handles all keys first in each copy direction
 * and stops there on keys-only passes. Optional nested values pass through managed optional
 * wrappers that are read into temporaries and then assigned to the sample.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class TimePlugin : InterpretedTypePlugin<Time, TimeUnmanaged>
    {
        /// <summary>
        /// Passes true, like the other keyed plugins, together with the non-public type
        /// description.
        /// </summary>
        internal TimePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.Time",
            true,
            CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Here TimeCode is marked optional by the sixth argument, unlike in the other types in
            // this document, where it is required. Keys, marked by the fifth argument, are ids 3,
            // 4, 5 and 8. StoppedTime, ReferenceParticipantId and LeaderParticipantId are also
            // optional. The string bounds must stay in line with those used in Initialize and
            // ToNative.
            var structMembers = new StructMember[] {
                new StructMember(@"Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember(@"StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember(@"TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, true),
                new StructMember(@"TournamentNodeId", factory.CreateString(80), 3, false, true, false),
                new StructMember(@"ParticipantId", factory.CreateString(40), 4, false, true, false),
                new StructMember(@"ItemId", factory.GetPrimitiveType<Int32>(), 5, false, true, false),
                new StructMember(@"RunningTime", BaseRunningTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false),
                new StructMember(@"StoppedTime", BaseRunningTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 7, false, false, true),
                new StructMember(@"TypeId", factory.CreateString(20), 8, false, true, false),
                new StructMember(@"ReferenceParticipantId", factory.CreateString(40), 9, false, false, true),
                new StructMember(@"LeaderParticipantId", factory.CreateString(40), 10, false, false, true),
            };
            // Registers the struct as extensible under its scoped name, with TimeUnmanaged as its
            // native layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<TimeUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::Time")
                    .AddMembers(structMembers));
        }
    }

    public struct TimeUnmanaged : INativeTopicType<Time>
    {
        #region Members
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        /// <summary>
        /// Because TimeCode is optional, it sits in a managed optional wrapper rather than the
        /// plain time-code struct used elsewhere in this document.
        /// </summary>
        private NativeManagedOptional TimeCode;
        private NativeString TournamentNodeId;
        private NativeString ParticipantId;
        /// <summary>
        /// The integer key is stored directly and needs no release.
        /// </summary>
        private Int32 ItemId;
        private BaseRunningTimeUnmanaged RunningTime;
        private NativeManagedOptional StoppedTime;
        private NativeString TypeId;
        private NativeString ReferenceParticipantId;
        private NativeString LeaderParticipantId;
        #endregion

        #region Methods
        /// <summary>
        /// The optional wrappers and the two optional strings are released on every pass. The three
        /// required key strings are freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            this.Source.Destroy(optionalsOnly);
            this.StfTime.Destroy(optionalsOnly);
            this.TimeCode.Destroy<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(optionalsOnly);
            this.RunningTime.Destroy(optionalsOnly);
            this.StoppedTime.Destroy<BaseRunningTime, BaseRunningTimeUnmanaged>(optionalsOnly);
            this.ReferenceParticipantId.Destroy();
            this.LeaderParticipantId.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            this.TournamentNodeId.Destroy();
            this.ParticipantId.Destroy();
            this.TypeId.Destroy();
        }

        public void FromNative(Time sample, bool keysOnly = false)
        {
            // All four keys are read before the keysOnly return.
            sample.TournamentNodeId = this.TournamentNodeId.FromNative();
            sample.ParticipantId = this.ParticipantId.FromNative();
            sample.ItemId = this.ItemId;
            sample.TypeId = this.TypeId.FromNative();

            if (keysOnly)
            {
                return;
            }

            this.Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            // The optional wrapper hands back its value through an out temporary, which then
            // replaces sample.TimeCode outright rather than being filled in place.
            QuamemexTimeCode tmpTimeCode;
            this.TimeCode.FromNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(out tmpTimeCode);
            sample.TimeCode = tmpTimeCode;
            // RunningTime is required, so it is filled in place like the other nested structs.
            this.RunningTime.FromNative(sample.RunningTime, keysOnly);
            BaseRunningTime tmpStoppedTime;
            this.StoppedTime.FromNative<BaseRunningTime, BaseRunningTimeUnmanaged>(out tmpStoppedTime);
            sample.StoppedTime = tmpStoppedTime;
            // The optional strings are read through FromNativeOptional.
            sample.ReferenceParticipantId = this.ReferenceParticipantId.FromNativeOptional();
            sample.LeaderParticipantId = this.LeaderParticipantId.FromNativeOptional();
        }

        /// <summary>
        /// The optional members are not prepared here; only the required nested structs, the key
        /// strings and ItemId are initialized, with ItemId starting at 0.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            this.TournamentNodeId.Initialize(80, allocateMemory);
            this.ParticipantId.Initialize(40, allocateMemory);
            this.ItemId = 0;
            this.RunningTime.Initialize(allocatePointers, allocateMemory);
            this.TypeId.Initialize(20, allocateMemory);
        }

        /// <summary>
        /// Keys are written in declaration order, with the string keys checked for null. For
        /// example, a null TypeId throws after TournamentNodeId, ParticipantId and ItemId are
        /// already stored.
        /// </summary>
        public void ToNative(Time sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TournamentNodeId),
                    "Non-optional string TournamentNodeId cannot be null.");
            }
            this.TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.ParticipantId),
                    "Non-optional string ParticipantId cannot be null.");
            }
            this.ParticipantId.ToNative(sample.ParticipantId, 40);
            // ItemId is a value type, so it is copied without a check.
            this.ItemId = sample.ItemId;
            if (sample.TypeId == null)
            {
                throw new ArgumentNullException(
                    nameof(sample.TypeId),
                    "Non-optional string TypeId cannot be null.");
            }
            this.TypeId.ToNative(sample.TypeId, 20);

            // A keys-only write stops here, leaving every non-key member as it was.
            if (keysOnly)
            {
                return;
            }

            this.Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            // The optional nested values go into their wrappers without a null check, unlike the
            // required strings.
            this.TimeCode.ToNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(sample.TimeCode);
            this.RunningTime.ToNative(sample.RunningTime, keysOnly);
            this.StoppedTime.ToNative<BaseRunningTime, BaseRunningTimeUnmanaged>(sample.StoppedTime);
            // The optional strings use bound 40, the same as in CreateDynamicType.
            this.ReferenceParticipantId.ToNativeOptional(sample.ReferenceParticipantId, 40);
            this.LeaderParticipantId.ToNativeOptional(sample.LeaderParticipantId, 40);
        }
        #endregion
    }
}
