using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
internal enum DDS_DataWriterResourceLimitsInstanceReplacementKind : int
{
    DDS_UNREGISTERED_INSTANCE_REPLACEMENT = 0,
    DDS_ALIVE_INSTANCE_REPLACEMENT = 1,
    DDS_DISPOSED_INSTANCE_REPLACEMENT = 2,
    DDS_ALIVE_THEN_DISPOSED_INSTANCE_REPLACEMENT = 3,
    DDS_DISPOSED_THEN_ALIVE_INSTANCE_REPLACEMENT = 4,
    DDS_ALIVE_OR_DISPOSED_INSTANCE_REPLACEMENT = 5,
}

[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterResourceLimitsQosPolicy
{
    public int initial_concurrent_blocking_threads;
    public int max_concurrent_blocking_threads;
    public int max_remote_reader_filters;
    public int initial_batches;
    public int max_batches;
    public int cookie_max_length;
    public DDS_DataWriterResourceLimitsInstanceReplacementKind instance_replacement;
    public DDS_Boolean replace_empty_instances;
    public DDS_Boolean autoregister_instances;
    public int initial_virtual_writers;
    public int max_virtual_writers;
    public int max_remote_readers;
    public int max_app_ack_remote_readers;
    public int initial_active_topic_queries;
    public int max_active_topic_queries;
    public DDS_AllocationSettings_t writer_loaned_sample_allocation;
    public DDS_Boolean initialize_writer_loaned_sample;
}
}
