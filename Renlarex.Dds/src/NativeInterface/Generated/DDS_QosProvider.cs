namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_QosProvider : SafeHandle
    {
        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_new",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        @new(in DDS_ProfileQosPolicy profile_policy);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_load_profilesI",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        load_profilesI(
                DDS_QosProvider self,
                RENLAREXBool reload);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_finalize_profilesI",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        finalize_profilesI(
               DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_are_profiles_loaded",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool
        are_profiles_loaded(
            DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_set_default_library",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        set_default_library(
                DDS_QosProvider self,
                IntPtr library);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_set_default_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        set_default_profile(
                DDS_QosProvider self,
                IntPtr library_name,
                IntPtr profile_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_default_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_default_profile(
                DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_default_profile_library",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_default_profile_library(
                DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_default_library",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_default_library(
                DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_qos_profile_libraries",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_qos_profile_libraries(
                DDS_QosProvider self,
                ref DDS_StringSeq library_names);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_qos_profiles",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_qos_profiles(
                DDS_QosProvider self,
                ref DDS_StringSeq profile_names,
                IntPtr library_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_profile_qos",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void
        get_profile_qos(
                    DDS_QosProvider self,
                    ref DDS_ProfileQosPolicy profileQosPolicy);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_set_profile_qos",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void
        set_profile_qos(
                    DDS_QosProvider self,
                    in DDS_ProfileQosPolicy profileQosPolicy);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_delete",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void
        delete(IntPtr self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_default_participant_factory_qos",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_default_participant_factory_qos(
                DDS_QosProvider self,
                ref DDS_DomainParticipantFactoryQosXMLInfo factory_qos_xml_info);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_default_participant_qos",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_default_participant_qos(
                DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_participant_factory_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_participant_factory_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_DomainParticipantFactoryQos qos,
                IntPtr library_name,
                IntPtr profile_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_participant_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_participant_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_DomainParticipantQos qos,
                IntPtr library_name,
                IntPtr profile_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_publisher_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_publisher_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_PublisherQos qos,
                IntPtr library_name,
                IntPtr profile_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_subscriber_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_subscriber_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_SubscriberQos qos,
                IntPtr library_name,
                IntPtr profile_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_datareader_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_datareader_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_DataReaderQos qos,
                IntPtr library_name,
                IntPtr profile_name,
                IntPtr topic_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_datawriter_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_datawriter_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_DataWriterQos qos,
                IntPtr library_name,
                IntPtr profile_name,
                IntPtr topic_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_topic_qos_from_profile",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_topic_qos_from_profile(
                DDS_QosProvider self,
                ref DDS_TopicQos qos,
                IntPtr library_name,
                IntPtr profile_name,
                IntPtr topic_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_xml_parser",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_xml_parser(
                DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_xml_root",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_xml_root(DDS_QosProvider self);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_load_xml_element",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        load_xml_element(
                DDS_QosProvider self,
                IntPtr xml_element_full_name,
                IntPtr xml_parent_full_name,
                IntPtr xml_element_str);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_unload_xml_element",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        unload_xml_element(
                DDS_QosProvider self,
                IntPtr xml_element_full_name);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_type_libraries",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        DDS_ReturnCode_t
        get_type_libraries(
                DDS_QosProvider self,
                ref DDS_StringSeq library_names);

        [DllImport("nddsc",
                   EntryPoint = "DDS_QosProvider_get_typecode_from_type_library",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr
        get_typecode_from_type_library(
                DDS_QosProvider self,
                IntPtr library_name,
                IntPtr type_name);

        public DDS_QosProvider(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc)
                : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }

        internal IntPtr Ptr
        {
            get => this.handle;
        }

        public override bool IsInvalid
        {
            get => this.handle == IntPtr.Zero;
        }

        protected override bool ReleaseHandle()
        {
            var ret = deleteFunc.Invoke(this.handle);
            this.handle = IntPtr.Zero;
            return ret;
        }

        private readonly Func<IntPtr, bool> deleteFunc;
    }
}
