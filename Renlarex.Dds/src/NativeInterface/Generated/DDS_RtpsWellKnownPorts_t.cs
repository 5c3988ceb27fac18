using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_RtpsWellKnownPorts_t
    {
        internal int port_base;
        internal int domain_id_gain;
        internal int participant_id_gain;
        internal int builtin_multicast_port_offset;
        internal int builtin_unicast_port_offset;
        internal int user_multicast_port_offset;
        internal int user_unicast_port_offset;
    }
}
