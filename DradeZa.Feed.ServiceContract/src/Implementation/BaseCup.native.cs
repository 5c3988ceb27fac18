/*
 * Copies a BaseCup sample between managed and unmanaged form. The unmanaged form is a
 * ParticipantId string bounded at 40, a sequence of BaseResult and a sequence of BaseExtension,
 * with each sequence converted element by element through the element's unmanaged struct. ToNative
 * and FromNative stop after ParticipantId when keysOnly is set. Initialize gives both sequences
 * the int.MaxValue bound declared in BaseCupPlugin.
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
    public struct BaseCupUnmanaged
    : INativeTopicType<BaseCup>
    {

        private NativeString ParticipantId;
        private NativeSeq Results;
        private NativeSeq Details;

        /// <summary>
        /// Both sequences receive optionalsOnly and release their own optional contents first.
        /// ParticipantId is freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Results.Destroy<BaseResult, BaseResultUnmanaged>(
                optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(
                optionalsOnly);

            if (optionalsOnly) {
                return;
            }

            ParticipantId.Destroy();
        }

        public void FromNative(BaseCup sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();

            if (keysOnly) {
                return;
            }

            // The nested conversions are always called with keysOnly false, because once the key
            // has been read the element types are copied whole.
            Results.FromNative<BaseResult, BaseResultUnmanaged>(
                sample.Results,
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
            Results.Initialize<BaseResult, BaseResultUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        public void ToNative(BaseCup sample, bool keysOnly = false)
        {

            // Null is refused before the key-only return, so every write needs a ParticipantId.
            if (sample.ParticipantId == null) {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(
                sample.ParticipantId,
                40);

            if (keysOnly) {
                return;
            }

            Results.ToNative<BaseResult, BaseResultUnmanaged>(
                sample.Results,
                false);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                false);
        }
    }
}
