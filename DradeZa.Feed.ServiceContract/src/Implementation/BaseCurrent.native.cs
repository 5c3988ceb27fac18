/*
 * Copies a BaseCurrent sample between managed and unmanaged form. The required strings
 * ParticipantId and TeamId are bounded at 40, while the optional strings Advantage and Status use
 * their own bounds. Two sequences hold BaseCodeValue elements, and Result is an optional nested
 * BaseResult kept in a NativeManagedOptional. ParticipantId is the only field touched in key-only
 * mode, and everything else is converted in declaration order after it.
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
    public struct BaseCurrentUnmanaged
    : INativeTopicType<BaseCurrent>
    {

        private NativeString ParticipantId;
        private NativeString TeamId;
        private BaseCurrentTypeKind Type;
        private NativeSeq ToBeats;
        private NativeString Advantage;
        private NativeString Status;
        private NativeSeq Performances;
        private NativeManagedOptional Result;

        /// <summary>
        /// Sequences, the optional strings and the optional Result are released before the
        /// optionalsOnly return. The required ParticipantId and TeamId are freed only on a full
        /// destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            ToBeats.Destroy<BaseCodeValue, BaseCodeValueUnmanaged>(
                optionalsOnly);
            Advantage.Destroy();
            Status.Destroy();
            Performances.Destroy<BaseCodeValue, BaseCodeValueUnmanaged>(
                optionalsOnly);
            Result.Destroy<BaseResult, BaseResultUnmanaged>(optionalsOnly);

            if (optionalsOnly) {
                return;
            }

            ParticipantId.Destroy();
            TeamId.Destroy();
        }

        public void FromNative(BaseCurrent sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();

            if (keysOnly) {
                return;
            }

            sample.TeamId = TeamId.FromNative();
            sample.Type = Type;
            ToBeats.FromNative<BaseCodeValue, BaseCodeValueUnmanaged>(
                sample.ToBeats,
                false);
            sample.Advantage = Advantage.FromNativeOptional();
            sample.Status = Status.FromNativeOptional();
            Performances.FromNative<BaseCodeValue, BaseCodeValueUnmanaged>(
                sample.Performances,
                false);
            // The optional Result is produced through an out local and then assigned.
            // sample.Result is therefore replaced as a whole, rather than filled in place the way
            // required nested structs are elsewhere.
            BaseResult ___Result;
            Result.FromNative<BaseResult, BaseResultUnmanaged>(
                out ___Result);
            sample.Result = ___Result;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            ParticipantId.Initialize(
                40,
                allocateMemory);
            TeamId.Initialize(
                40,
                allocateMemory);
            // Type starts at UNDEFINED until ToNative copies a value in.
            Type = BaseCurrentTypeKind.UNDEFINED;
            ToBeats.Initialize<BaseCodeValue, BaseCodeValueUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
            Performances.Initialize<BaseCodeValue, BaseCodeValueUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        public void ToNative(BaseCurrent sample, bool keysOnly = false)
        {

            // Checked before the keysOnly return, so key-only writes still need a ParticipantId.
            if (sample.ParticipantId == null) {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(
                sample.ParticipantId,
                40);

            if (keysOnly) {
                return;
            }

            // TeamId is required but is not handled in key-only mode, so its null check only runs
            // on a full write.
            if (sample.TeamId == null) {
                throw new ArgumentNullException("TeamId", "Non-optional string TeamId cannot be null.");
            }
            TeamId.ToNative(
                sample.TeamId,
                40);
            Type = sample.Type;
            ToBeats.ToNative<BaseCodeValue, BaseCodeValueUnmanaged>(
                sample.ToBeats,
                false);
            // Bounds 10 and 16 match the bounds declared for Advantage and Status in
            // BaseCurrentPlugin.
            Advantage.ToNativeOptional(
                sample.Advantage,
                10);
            Status.ToNativeOptional(
                sample.Status,
                16);
            Performances.ToNative<BaseCodeValue, BaseCodeValueUnmanaged>(
                sample.Performances,
                false);
            Result.ToNative<BaseResult, BaseResultUnmanaged>(
                sample.Result);
        }
    }
}
