using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SeqElementTypeDeallocationParams_t
    {
        internal DDS_Boolean delete_pointers;
        internal DDS_Boolean delete_optional_members;
    }
}
