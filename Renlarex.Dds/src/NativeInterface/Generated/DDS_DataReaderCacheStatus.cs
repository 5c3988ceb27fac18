using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_DataReaderCacheStatus
{
    internal long sample_count_peak;
    internal long sample_count;
    internal long old_source_timestamp_dropped_sample_count;
    internal long tolerance_source_timestamp_dropped_sample_count;
    internal long ownership_dropped_sample_count;
    internal long content_filter_dropped_sample_count;
    internal long time_based_filter_dropped_sample_count;
    internal long expired_dropped_sample_count;
    internal long virtual_duplicate_dropped_sample_count;
    internal long replaced_dropped_sample_count;
    internal long writer_removed_batch_sample_dropped_sample_count;
    internal long total_samples_dropped_by_instance_replacement;
    internal long alive_instance_count;
    internal long alive_instance_count_peak;
    internal long no_writers_instance_count;
    internal long no_writers_instance_count_peak;
    internal long disposed_instance_count;
    internal long disposed_instance_count_peak;
    internal long detached_instance_count;
    internal long detached_instance_count_peak;
    internal long compressed_sample_count;

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderCacheStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t initialize(out DDS_DataReaderCacheStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderCacheStatus_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t copy(
        ref DDS_DataReaderCacheStatus self,
        in DDS_DataReaderCacheStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderCacheStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t finalize(ref DDS_DataReaderCacheStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderCacheStatus_equals", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean equals(in DDS_DataReaderCacheStatus left, in DDS_DataReaderCacheStatus right);

} // DDS_DataReaderCacheStatus

}

#pragma warning restore 1591
