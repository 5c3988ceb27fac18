using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataReaderResourceLimitsQosPolicy
{
    public int max_remote_writers;
    public int max_remote_writers_per_instance;
    public int max_samples_per_remote_writer;
    public int max_infos;
    public int initial_remote_writers;
    public int initial_remote_writers_per_instance;
    public int initial_infos;
    public int initial_outstanding_reads;
    public int max_outstanding_reads;
    public int max_samples_per_read;
    public DDS_Boolean disable_fragmentation_support;
    public int max_fragmented_samples;
    public int initial_fragmented_samples;
    public int max_fragmented_samples_per_remote_writer;
    public int max_fragments_per_sample;
    public DDS_Boolean dynamically_allocate_fragmented_samples;
    public int max_total_instances;
    public int max_remote_virtual_writers;
    public int initial_remote_virtual_writers;
    public int max_remote_virtual_writers_per_instance;
    public int initial_remote_virtual_writers_per_instance;
    public int max_remote_writers_per_sample;
    public int max_query_condition_filters;
    public int max_app_ack_response_length;
    public DDS_Boolean keep_minimum_state_for_instances;
    public int initial_topic_queries;
    public int max_topic_queries;
    public DDS_AllocationSettings_t shmem_ref_transfer_mode_attached_segment_allocation;
    public DDS_DataReaderResourceLimitsInstanceReplacementSettings instance_replacement;
    public DDS_Duration_t autopurge_remote_not_alive_writer_delay;
    public DDS_Duration_t autopurge_remote_virtual_writer_delay;
}
}
