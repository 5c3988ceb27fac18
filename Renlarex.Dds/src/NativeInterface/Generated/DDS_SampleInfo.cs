using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SampleInfo
    {
        internal DDS_SampleStateKind sample_state;
        internal DDS_ViewStateKind view_state;
        internal DDS_InstanceStateKind instance_state;
        internal DDS_Time_t source_timestamp;
        internal DDS_InstanceHandle_t instance_handle;
        internal DDS_InstanceHandle_t publication_handle;
        internal int disposed_generation_count;
        internal int no_writers_generation_count;
        internal int sample_rank;
        internal int generation_rank;
        internal int absolute_generation_rank;
        internal DDS_Boolean valid_data;
        internal DDS_Time_t reception_timestamp;
        internal DDS_SequenceNumber_t publication_sequence_number;
        internal DDS_SequenceNumber_t reception_sequence_number;
        internal DDS_GUID_t publication_virtual_guid;
        internal DDS_SequenceNumber_t publication_virtual_sequence_number;
        internal DDS_GUID_t original_publication_virtual_guid;
        internal DDS_SequenceNumber_t original_publication_virtual_sequence_number;
        internal DDS_GUID_t related_original_publication_virtual_guid;
        internal DDS_SequenceNumber_t related_original_publication_virtual_sequence_number;
        internal int flag;
        internal DDS_GUID_t source_guid;
        internal DDS_GUID_t related_source_guid;
        internal DDS_GUID_t related_subscription_guid;
        internal DDS_GUID_t topic_query_guid;
        internal RENLAREXOsapiHash sample_hash;
        internal IntPtr sample_signature;
        internal UInt16 encapsulation_id;
        internal DDS_SequenceNumber_t related_epoch;
        internal IntPtr coherent_set_info;

        [DllImport("nddsc", EntryPoint = "DDS_SampleInfo_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_SampleInfo self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleInfo_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_SampleInfo self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleInfo_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_SampleInfo self, in DDS_SampleInfo @from);

        [DllImport("nddsc", EntryPoint = "DDS_SampleInfo_get_sample_identity", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void get_sample_identity(in DDS_SampleInfo self, ref DDS_SampleIdentity_t identity);

        [DllImport("nddsc", EntryPoint = "DDS_SampleInfo_get_related_sample_identity", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void get_related_sample_identity(in DDS_SampleInfo self, ref DDS_SampleIdentity_t related_identity);
    }
}
