/*
 * Mirrors the used-topic sample in native fields and copies between it and the managed object.
 * ToNative and FromNative treat ParticipantId and TopicName as the key and stop after them in
 * keys-only mode. The primitive optionals use NativeUnmanagedOptional fields whose element type
 * each call names as a generic argument. The optional TransmissionStatistic uses
 * NativeManagedOptional with both its managed and unmanaged types named. Destroy always visits the
 * nested and optional members and frees the two key strings only on a full destroy.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointUsedTopic

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointUsedTopicUnmanaged : INativeTopicType<MonitoringEndpointUsedTopic>
    {
        /// <summary>
        /// Field order matches member ids 0 to 11 in MonitoringEndpointUsedTopicPlugin.
        /// </summary>
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;
        NativeString ParticipantId;
        NativeString TopicName;
        ulong MessagesSent;
        ulong MessagesReceived;
        /// <summary>
        /// The element type is not fixed by the field: calls name long for LastSent and
        /// LastReceived and ulong for InstanceCount.
        /// </summary>
        NativeUnmanagedOptional LastSent;
        NativeUnmanagedOptional LastReceived;
        NativeUnmanagedOptional InstanceCount;
        float KbSent;
        float KbReceived;
        /// <summary>
        /// Holds an optional nested MonitoringEndpointTransmissionStatisticUnmanaged, and every
        /// call names the managed and unmanaged pair.
        /// </summary>
        NativeManagedOptional TransmissionStatistic;



        /// <summary>
        /// The optional wrappers receive optionalsOnly so they can release their contents even when
        /// the key strings must stay.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            LastSent.Destroy(optionalsOnly);
            LastReceived.Destroy(optionalsOnly);
            InstanceCount.Destroy(optionalsOnly);
            TransmissionStatistic.Destroy<MonitoringEndpointTransmissionStatistic, MonitoringEndpointTransmissionStatisticUnmanaged>(optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            ParticipantId.Destroy();
            TopicName.Destroy();
        }

        /// <summary>
        /// With keysOnly set, both key strings are filled and nothing else.
        /// </summary>
        public void FromNative (MonitoringEndpointUsedTopic sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();
            sample.TopicName = TopicName.FromNative();
            if (keysOnly) {
                return;
            }
            StfTime.FromNative(sample.StfTime);
            TimeCode.FromNative(sample.TimeCode);
            sample.MessagesSent = MessagesSent;
            sample.MessagesReceived = MessagesReceived;
            sample.LastSent = LastSent.FromNative<long>();
            sample.LastReceived = LastReceived.FromNative<long>();
            sample.InstanceCount = InstanceCount.FromNative<ulong>();
            sample.KbSent = KbSent;
            sample.KbReceived = KbReceived;
            // The wrapper returns the managed statistic through an out local, which is then stored
            // on the sample.
            global::DradeZa.Feed.DataModel.MonitoringEndpointTransmissionStatistic TransmissionStatistic_Managed;
            TransmissionStatistic.FromNative<MonitoringEndpointTransmissionStatistic, MonitoringEndpointTransmissionStatisticUnmanaged>(out TransmissionStatistic_Managed);
            sample.TransmissionStatistic = TransmissionStatistic_Managed;
        }


        /// <summary>
        /// Only the nested time structs, the two key strings and the plain numbers are set here. 64
        /// and 255 are the string bounds from the type description.
        /// </summary>
        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            ParticipantId.Initialize(64, allocateMemory);
            TopicName.Initialize(255, allocateMemory);
            MessagesSent = 0;
            MessagesReceived = 0;
            KbSent = 0.0f;
            KbReceived = 0.0f;
        }

        /// <summary>
        /// Both keys are null-checked and written before the keysOnly exit, so a null TopicName
        /// throws ArgumentNullException after ParticipantId is already stored.
        /// </summary>
        public void ToNative (MonitoringEndpointUsedTopic sample, bool keysOnly = false)
        {
            {
                if (sample.ParticipantId == null) {
                    throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
                }
                ParticipantId.ToNative(sample.ParticipantId, 64);
            }
            {
                if (sample.TopicName == null) {
                    throw new System.ArgumentNullException("TopicName", "Non-optional string TopicName cannot be null.");
                }
                TopicName.ToNative(sample.TopicName, 255);
            }
            if (keysOnly) {
                return;
            }
            StfTime.ToNative(sample.StfTime);
            TimeCode.ToNative(sample.TimeCode);
            MessagesSent = sample.MessagesSent;
            MessagesReceived = sample.MessagesReceived;
            // Optional values go straight to their wrappers with no null check, unlike the
            // required key strings above.
            LastSent.ToNative<long>(sample.LastSent);
            LastReceived.ToNative<long>(sample.LastReceived);
            InstanceCount.ToNative<ulong>(sample.InstanceCount);
            KbSent = sample.KbSent;
            KbReceived = sample.KbReceived;
            // The optional nested statistic is handed over together with its managed and unmanaged
            // types, the same pair used by Destroy and FromNative.
            TransmissionStatistic.ToNative<MonitoringEndpointTransmissionStatistic, MonitoringEndpointTransmissionStatisticUnmanaged>(sample.TransmissionStatistic);
        }
    }
}
