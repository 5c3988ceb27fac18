using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_ResourceLimitsQosPolicy
    {
        internal int max_samples;
        internal int max_instances;
        internal int max_samples_per_instance;
        internal int initial_samples;
        internal int initial_instances;
        internal int instance_hash_buckets;
    }
}
