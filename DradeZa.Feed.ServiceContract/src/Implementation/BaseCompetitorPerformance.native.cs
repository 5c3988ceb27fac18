/*
 * Copies a BaseCompetitorPerformance sample to and from its unmanaged form. That form is a
 * ParticipantId string bounded at 40 plus a native sequence of BasePerformance, converted element
 * by element through BasePerformanceUnmanaged. ParticipantId is the only field handled in key-only
 * mode. Destroy frees the sequence contents before deciding whether the string goes too.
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
    public struct BaseCompetitorPerformanceUnmanaged
    : INativeTopicType<BaseCompetitorPerformance>
    {

        private NativeString ParticipantId;
        private NativeSeq Performances;

        /// <summary>
        /// The sequence always receives optionalsOnly and releases its own optional contents. The
        /// non-optional ParticipantId is freed only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Performances.Destroy<BasePerformance, BasePerformanceUnmanaged>(
                optionalsOnly);

            if (optionalsOnly) {
                return;
            }

            ParticipantId.Destroy();
        }

        public void FromNative(BaseCompetitorPerformance sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();

            if (keysOnly) {
                return;
            }

            Performances.FromNative<BasePerformance, BasePerformanceUnmanaged>(
                sample.Performances,
                false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            ParticipantId.Initialize(
                40,
                allocateMemory);
            // The int.MaxValue bound matches the bound BaseCompetitorPerformancePlugin gives this
            // sequence.
            Performances.Initialize<BasePerformance, BasePerformanceUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        public void ToNative(BaseCompetitorPerformance sample, bool keysOnly = false)
        {

            // Checked before the keysOnly return, so even a key-only write rejects a null
            // ParticipantId.
            if (sample.ParticipantId == null) {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }
            ParticipantId.ToNative(
                sample.ParticipantId,
                40);

            if (keysOnly) {
                return;
            }

            Performances.ToNative<BasePerformance, BasePerformanceUnmanaged>(
                sample.Performances,
                false);
        }
    }
}
