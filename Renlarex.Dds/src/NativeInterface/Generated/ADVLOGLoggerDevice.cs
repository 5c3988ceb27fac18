using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct ADVLOGLoggerDevice
{
    internal int deviceKind;
    internal System.IntPtr writeFnc;
    internal System.IntPtr closeFnc;
}

}
