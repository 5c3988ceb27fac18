/*
 * Copies a BaseCompleteResult sample between managed and unmanaged form. The unmanaged struct
 * nests the unmanaged forms of BaseStart and BaseResult and stores the medal enum directly. It
 * also holds two native sequences, converted through BaseTeamMembersDetailedResultUnmanaged and
 * BaseExtensionUnmanaged. Each method delegates to the nested structs and sequences in field
 * order. ParticipantId is the only field touched when keysOnly is set.
 */
using System;
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseCompleteResultUnmanaged
    : INativeTopicType<BaseCompleteResult>
    {

        private NativeString ParticipantId;
        private BaseStartUnmanaged Start;
        private BaseResultUnmanaged Result;
        /// <summary>
        /// The enum is stored by value, so it needs no native allocation and no release in Destroy.
        /// </summary>
        private BaseCompleteResultMedalKind Medal;
        private NativeSeq Members;
        private NativeSeq Details;

        /// <summary>
        /// Nested structs and sequences receive optionalsOnly and release their own optional parts
        /// before the early return. ParticipantId is non-optional, so it is freed only on a full
        /// destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Start.Destroy(optionalsOnly);
            Result.Destroy(optionalsOnly);
            Members.Destroy<BaseTeamMembersDetailedResult, BaseTeamMembersDetailedResultUnmanaged>(
                optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(
                optionalsOnly);

            if (optionalsOnly) {
                return;
            }

            ParticipantId.Destroy();
        }

        public void FromNative(BaseCompleteResult sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();

            if (keysOnly) {
                return;
            }

            // keysOnly is always false here, since a true value returned above, so the nested
            // structs are converted in full.
            Start.FromNative(sample.Start, keysOnly);
            Result.FromNative(sample.Result, keysOnly);
            sample.Medal = Medal;
            Members.FromNative<BaseTeamMembersDetailedResult, BaseTeamMembersDetailedResultUnmanaged>(
                sample.Members,
                false);
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            ParticipantId.Initialize(
                40,
                allocateMemory);
            Start.Initialize(allocatePointers, allocateMemory);
            Result.Initialize(allocatePointers, allocateMemory);
            // Medal starts at UNDEFINED until ToNative copies a real value in.
            Medal = BaseCompleteResultMedalKind.UNDEFINED;
            Members.Initialize<BaseTeamMembersDetailedResult, BaseTeamMembersDetailedResultUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        public void ToNative(BaseCompleteResult sample, bool keysOnly = false)
        {

            // Rejected before the keysOnly check, so key-only writes need a ParticipantId too.
            if (sample.ParticipantId == null) {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(
                sample.ParticipantId,
                40);

            if (keysOnly) {
                return;
            }

            // As in FromNative, keysOnly is necessarily false by this point.
            Start.ToNative(sample.Start, keysOnly);
            Result.ToNative(sample.Result, keysOnly);
            Medal = sample.Medal;
            Members.ToNative<BaseTeamMembersDetailedResult, BaseTeamMembersDetailedResultUnmanaged>(
                sample.Members,
                false);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                false);
        }
    }
}
