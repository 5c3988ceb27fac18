using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReliableReaderActivityChangedStatus {
    internal int active_count;
    internal int inactive_count;
    internal int active_count_change;
    internal int inactive_count_change;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_InstanceHandle_t last_instance_handle;

    [DllImport("nddsc", EntryPoint = "DDS_ReliableReaderActivityChangedStatus_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableReaderActivityChangedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableReaderActivityChangedStatus_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableReaderActivityChangedStatus self, in DDS_ReliableReaderActivityChangedStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableReaderActivityChangedStatus_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableReaderActivityChangedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableReaderActivityChangedStatus_equals"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_ReliableReaderActivityChangedStatus left, in DDS_ReliableReaderActivityChangedStatus right);

}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReliableWriterCacheChangedStatus {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheEventCount empty_reliable_writer_cache;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheEventCount full_reliable_writer_cache;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheEventCount low_watermark_reliable_writer_cache;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheEventCount high_watermark_reliable_writer_cache;
    internal int unacknowledged_sample_count;
    internal int unacknowledged_sample_count_peak;
    internal long replaced_unacknowledged_sample_count;

    [DllImport("nddsc", EntryPoint = "DDS_ReliableWriterCacheChangedStatus_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheChangedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableWriterCacheChangedStatus_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheChangedStatus self, in DDS_ReliableWriterCacheChangedStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableWriterCacheChangedStatus_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliableWriterCacheChangedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_ReliableWriterCacheChangedStatus_equals"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_ReliableWriterCacheChangedStatus left, in DDS_ReliableWriterCacheChangedStatus right);
}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReliableWriterCacheEventCount {
    internal int total_count;
    internal int total_count_change;

    [DllImport("nddsc", EntryPoint = "DDS_ReliableWriterCacheEventCount_equals"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_ReliableWriterCacheEventCount left, in DDS_ReliableWriterCacheEventCount right);

}

[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal enum DDS_RemoteParticipantPurgeKind : int {
    DDS_LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE = 0,
    DDS_NO_REMOTE_PARTICIPANT_PURGE = 1
}
}
