/*
 * Mirrors the environment-details sample as native fields and copies between it and the managed
 * object. ToNative and FromNative handle the ParticipantId key first and return early in keys-only
 * mode, and the four text fields follow. Initialize sizes each string buffer to its bound, 64 for
 * ParticipantId and 255 for the rest. Destroy frees the nested members and, on a full destroy, all
 * five strings.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointEnvironmentDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointEnvironmentDetailsUnmanaged : INativeTopicType<MonitoringEndpointEnvironmentDetails>
    {
        /// <summary>
        /// Field order matches member ids 0 to 6 in MonitoringEndpointEnvironmentDetailsPlugin.
        /// </summary>
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;
        NativeString ParticipantId;
        NativeString OsName;
        NativeString OsVersion;
        NativeString UserName;
        NativeString HostName;



        /// <summary>
        /// None of the strings are optional, so a call with optionalsOnly true reaches only the
        /// nested time structs.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            ParticipantId.Destroy();
            OsName.Destroy();
            OsVersion.Destroy();
            UserName.Destroy();
            HostName.Destroy();
        }

        /// <summary>
        /// With keysOnly set, only ParticipantId is read. Otherwise the sample's existing StfTime
        /// and TimeCode objects are passed in rather than replaced.
        /// </summary>
        public void FromNative (MonitoringEndpointEnvironmentDetails sample, bool keysOnly = false)
        {
            sample.ParticipantId = ParticipantId.FromNative();
            if (keysOnly) {
                return;
            }
            StfTime.FromNative(sample.StfTime);
            TimeCode.FromNative(sample.TimeCode);
            sample.OsName = OsName.FromNative();
            sample.OsVersion = OsVersion.FromNative();
            sample.UserName = UserName.FromNative();
            sample.HostName = HostName.FromNative();
        }


        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // 64 for the key and 255 for the four text fields, the same bounds ToNative passes.
            ParticipantId.Initialize(64, allocateMemory);
            OsName.Initialize(255, allocateMemory);
            OsVersion.Initialize(255, allocateMemory);
            UserName.Initialize(255, allocateMemory);
            HostName.Initialize(255, allocateMemory);
        }

        /// <summary>
        /// Each string is checked for null just before it is written. For example, a null OsName
        /// throws ArgumentNullException after ParticipantId, StfTime and TimeCode are already
        /// stored.
        /// </summary>
        public void ToNative (MonitoringEndpointEnvironmentDetails sample, bool keysOnly = false)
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
                if (sample.OsName == null) {
                    throw new System.ArgumentNullException("OsName", "Non-optional string OsName cannot be null.");
                }
                OsName.ToNative(sample.OsName, 255);
            }
            {
                if (sample.OsVersion == null) {
                    throw new System.ArgumentNullException("OsVersion", "Non-optional string OsVersion cannot be null.");
                }
                OsVersion.ToNative(sample.OsVersion, 255);
            }
            {
                if (sample.UserName == null) {
                    throw new System.ArgumentNullException("UserName", "Non-optional string UserName cannot be null.");
                }
                UserName.ToNative(sample.UserName, 255);
            }
            {
                if (sample.HostName == null) {
                    throw new System.ArgumentNullException("HostName", "Non-optional string HostName cannot be null.");
                }
                HostName.ToNative(sample.HostName, 255);
            }
        }
    }
}
