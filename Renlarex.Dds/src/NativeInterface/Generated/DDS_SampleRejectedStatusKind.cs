using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_SampleRejectedStatusKind
    {
        DDS_NOT_REJECTED = 0,
        DDS_REJECTED_BY_INSTANCES_LIMIT = 1,
        DDS_REJECTED_BY_SAMPLES_LIMIT = 2,
        DDS_REJECTED_BY_SAMPLES_PER_INSTANCE_LIMIT = 3,
        DDS_REJECTED_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT = 6,
        DDS_REJECTED_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT = 9,
        DDS_REJECTED_BY_DECODE_FAILURE = 10,
    }
}
