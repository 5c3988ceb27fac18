// Missing pieces of the vendored DDS library: native entry points of nddsc that the library's
// classes call through "...Ext" classes, declared like the neighbouring generated P/Invoke
// classes (for example DDS_SubscriberQosExt). They load the native library on first call.
namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;
    using Renlarex.Types;

    internal static class DDS_DomainParticipantQosExt
    {
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_DomainParticipantQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }

    internal static class DDS_DomainParticipantFactoryQosExt
    {
        /// <summary>
        /// Same shape as the participant QoS call above, for the factory QoS.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_DomainParticipantFactoryQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }

    internal static class DDS_DomainParticipantFactoryExt
    {
        /// <summary>
        /// Returns the new participant as a raw pointer, and ReturnCode.CheckResult turns a zero
        /// result into a DdsException; listener is a raw pointer and mask is passed through as a
        /// uint.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_participant(
            DDS_DomainParticipantFactory self,
            int domainId,
            in DDS_DomainParticipantQos qos,
            IntPtr listener,
            uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_disabledI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_participant_disabled(
            DDS_DomainParticipantFactory self,
            int domainId,
            in DDS_DomainParticipantQos qos,
            IntPtr listener,
            uint mask);
    }

    internal static class DDS_DomainParticipantExt
    {
        /// <summary>
        /// Like the factory calls, the subscriber comes back as a raw pointer that
        /// ReturnCode.CheckResult treats as an error when zero, with the QoS passed by read-only
        /// reference.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_subscriber", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_subscriber(
            DDS_DomainParticipant self,
            in DDS_SubscriberQos qos,
            IntPtr listener,
            uint mask);

        /// <summary>
        /// topic_name and type_name are pointers to native strings, so the caller marshals both
        /// names and keeps them alive for the duration of the call.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_topic", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_topic(
            DDS_DomainParticipant self,
            IntPtr topic_name,
            IntPtr type_name,
            in DDS_TopicQos qos,
            IntPtr listener,
            uint mask);
    }
}
