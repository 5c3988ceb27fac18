/*
 * Mirrors the bus-details sample in a flat struct of native fields and copies data between it and
 * the managed object. ToNative writes the ParticipantId key first and stops there in keys-only
 * mode, and FromNative reads it back the same way. Initialize sets each field's starting value and
 * sizes the string buffer. Destroy releases nested members, and it also frees the string unless
 * only optionals are to be freed. The nested time and statistics structs delegate each step to
 * their own unmanaged types.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointBusDetailsUnmanaged : INativeTopicType<MonitoringEndpointBusDetails>
    {
        /// <summary>
        /// Fields are declared in the same order as member ids 0 to 8 in
        /// MonitoringEndpointBusDetailsPlugin.CreateDynamicType.
        /// </summary>
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;
        NativeString ParticipantId;
        float KbSent;
        float KbReceived;
        float MemoryUsage;
        MonitoringEndpointBusStatisticsUnmanaged SendStatistics;
        MonitoringEndpointBusStatisticsUnmanaged ReceiveStatistics;
        /// <summary>
        /// The bool is held as a byte, written as 1 for true and 0 for false.
        /// </summary>
        byte IsMaster;



        /// <summary>
        /// Nested structs receive optionalsOnly unchanged, but the ParticipantId string is not
        /// optional and is freed only on a full destroy.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            SendStatistics.Destroy(optionalsOnly);
            ReceiveStatistics.Destroy(optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            ParticipantId.Destroy();
        }

        /// <summary>
        /// With keysOnly set, only ParticipantId is filled and every other property of the sample
        /// keeps its previous value.
        /// </summary>
        public void FromNative (MonitoringEndpointBusDetails sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();
            if (keysOnly) {
                return;
            }
            // StfTime and TimeCode are read into the sample's existing objects, whereas each
            // statistics property below gets a fresh object from CreateCliObject before it is
            // filled.
            StfTime.FromNative(sample.StfTime);
            TimeCode.FromNative(sample.TimeCode);
            sample.KbSent = KbSent;
            sample.KbReceived = KbReceived;
            sample.MemoryUsage = MemoryUsage;
            sample.SendStatistics = global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatisticsSupport.CreateCliObject();
            SendStatistics.FromNative(sample.SendStatistics);
            sample.ReceiveStatistics = global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatisticsSupport.CreateCliObject();
            ReceiveStatistics.FromNative(sample.ReceiveStatistics);
            // Any nonzero byte reads as true, so a stored 2 gives true.
            sample.IsMaster = IsMaster != 0;
        }


        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // 64 is the ParticipantId bound from the type description, and only allocateMemory is
            // forwarded to the string.
            ParticipantId.Initialize(64, allocateMemory);
            KbSent = 0.0f;
            KbReceived = 0.0f;
            MemoryUsage = 0.0f;
            SendStatistics.Initialize(allocatePointers, allocateMemory);
            ReceiveStatistics.Initialize(allocatePointers, allocateMemory);
            IsMaster = 0;
        }

        public void ToNative (MonitoringEndpointBusDetails sample, bool keysOnly = false)
        {
            {
                // The key is checked and written before anything else. A null key throws
                // ArgumentNullException before any field changes, but a null statistics object
                // further down throws after the key and the earlier fields are already stored.
                if (sample.ParticipantId == null) {
                    throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
                }
                ParticipantId.ToNative(sample.ParticipantId, 64);
            }
            if (keysOnly) {
                return;
            }
            StfTime.ToNative(sample.StfTime);
            TimeCode.ToNative(sample.TimeCode);
            KbSent = sample.KbSent;
            KbReceived = sample.KbReceived;
            MemoryUsage = sample.MemoryUsage;
            {
                if (sample.SendStatistics == null) {
                    throw new System.ArgumentNullException("SendStatistics", "Non-optional struct SendStatistics cannot be null.");
                }
                SendStatistics.ToNative(sample.SendStatistics);
            }
            {
                if (sample.ReceiveStatistics == null) {
                    throw new System.ArgumentNullException("ReceiveStatistics", "Non-optional struct ReceiveStatistics cannot be null.");
                }
                ReceiveStatistics.ToNative(sample.ReceiveStatistics);
            }
            IsMaster = sample.IsMaster ? (byte)1 : (byte)0;
        }
    }
}
