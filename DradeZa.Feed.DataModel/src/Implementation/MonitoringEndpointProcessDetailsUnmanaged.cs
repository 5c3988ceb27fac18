/*
 * Mirrors the process-details sample as native fields and copies between it and the managed
 * object. The ParticipantId key is always handled first, and keys-only calls stop right after it.
 * The remaining strings, the nested time structs and the two floats follow in declaration order.
 * Initialize sizes each of the five string buffers to its bound from the type description. Destroy
 * frees those strings only on a full destroy and always passes the flag down to the nested time
 * structs.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointProcessDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointProcessDetailsUnmanaged : INativeTopicType<MonitoringEndpointProcessDetails>
    {
        /// <summary>
        /// Field order matches member ids 0 to 8 in MonitoringEndpointProcessDetailsPlugin.
        /// </summary>
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;
        NativeString ParticipantId;
        NativeString ProcessId;
        NativeString ProcessName;
        /// <summary>
        /// The plain floats hold no native memory, so Destroy skips them.
        /// </summary>
        float CpuUsage;
        float MemoryUsage;
        NativeString EntryAssemblyName;
        NativeString EntryAssemblyVersion;



        /// <summary>
        /// With optionalsOnly true only the nested time structs are visited, because none of the
        /// five strings is optional.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            ParticipantId.Destroy();
            ProcessId.Destroy();
            ProcessName.Destroy();
            EntryAssemblyName.Destroy();
            EntryAssemblyVersion.Destroy();
        }

        /// <summary>
        /// With keysOnly set, only ParticipantId is read into the sample and every other property
        /// is left untouched.
        /// </summary>
        public void FromNative (MonitoringEndpointProcessDetails sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();
            if (keysOnly) {
                return;
            }
            StfTime.FromNative(sample.StfTime);
            TimeCode.FromNative(sample.TimeCode);
            sample.ProcessId = ProcessId.FromNative();
            sample.ProcessName = ProcessName.FromNative();
            sample.CpuUsage = CpuUsage;
            sample.MemoryUsage = MemoryUsage;
            sample.EntryAssemblyName = EntryAssemblyName.FromNative();
            sample.EntryAssemblyVersion = EntryAssemblyVersion.FromNative();
        }


        /// <summary>
        /// Taken in field order, the string bounds are 64, 64, 255, 255 and 32, and both usage
        /// floats start at 0.0f.
        /// </summary>
        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            ParticipantId.Initialize(64, allocateMemory);
            ProcessId.Initialize(64, allocateMemory);
            ProcessName.Initialize(255, allocateMemory);
            CpuUsage = 0.0f;
            MemoryUsage = 0.0f;
            EntryAssemblyName.Initialize(255, allocateMemory);
            EntryAssemblyVersion.Initialize(32, allocateMemory);
        }

        /// <summary>
        /// Required strings are null-checked one at a time just before each is written. A null
        /// EntryAssemblyName therefore throws ArgumentNullException after ParticipantId, the time
        /// structs, ProcessId, ProcessName and both floats are already stored.
        /// </summary>
        public void ToNative (MonitoringEndpointProcessDetails sample, bool keysOnly = false)
        {
            {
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
            {
                if (sample.ProcessId == null) {
                    throw new System.ArgumentNullException("ProcessId", "Non-optional string ProcessId cannot be null.");
                }
                ProcessId.ToNative(sample.ProcessId, 64);
            }
            {
                if (sample.ProcessName == null) {
                    throw new System.ArgumentNullException("ProcessName", "Non-optional string ProcessName cannot be null.");
                }
                ProcessName.ToNative(sample.ProcessName, 255);
            }
            CpuUsage = sample.CpuUsage;
            MemoryUsage = sample.MemoryUsage;
            {
                if (sample.EntryAssemblyName == null) {
                    throw new System.ArgumentNullException("EntryAssemblyName", "Non-optional string EntryAssemblyName cannot be null.");
                }
                EntryAssemblyName.ToNative(sample.EntryAssemblyName, 255);
            }
            {
                if (sample.EntryAssemblyVersion == null) {
                    throw new System.ArgumentNullException("EntryAssemblyVersion", "Non-optional string EntryAssemblyVersion cannot be null.");
                }
                // 32 is the smallest string bound in this type, matching the descriptor's
                // EntryAssemblyVersion member.
                EntryAssemblyVersion.ToNative(sample.EntryAssemblyVersion, 32);
            }
        }
    }
}
