using System.CodeDom.Compiler;
using System.Runtime.InteropServices;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Explicit)]
internal struct DDS_AnnotationParameterValue
{
    [FieldOffset(0)]
    internal DDS_TCKind _d;

    [FieldOffset(8)]
    internal ushort _u;


}
}

#pragma warning restore 1591
