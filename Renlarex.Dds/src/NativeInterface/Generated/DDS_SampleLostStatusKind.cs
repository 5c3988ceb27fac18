using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_SampleLostStatusKind
    {
        DDS_NOT_LOST = 0,
        DDS_LOST_BY_WRITER = 1,
        DDS_LOST_BY_INSTANCES_LIMIT = 2,
        DDS_LOST_BY_REMOTE_WRITERS_PER_INSTANCE_LIMIT = 3,
        DDS_LOST_BY_INCOMPLETE_COHERENT_SET = 4,
        DDS_LOST_BY_LARGE_COHERENT_SET = 5,
        DDS_LOST_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT = 6,
        DDS_LOST_BY_VIRTUAL_WRITERS_LIMIT = 7,
        DDS_LOST_BY_REMOTE_WRITERS_PER_SAMPLE_LIMIT = 8,
        DDS_LOST_BY_AVAILABILITY_WAITING_TIME = 9,
        DDS_LOST_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT = 10,
        DDS_LOST_BY_OUT_OF_MEMORY = 11,
        DDS_LOST_BY_UNKNOWN_INSTANCE = 12,
        DDS_LOST_BY_DESERIALIZATION_FAILURE = 13,
        DDS_LOST_BY_DECODE_FAILURE = 14,
        DDS_LOST_BY_SAMPLES_PER_INSTANCE_LIMIT = 15,
        DDS_LOST_BY_SAMPLES_LIMIT = 16,
    }
}
