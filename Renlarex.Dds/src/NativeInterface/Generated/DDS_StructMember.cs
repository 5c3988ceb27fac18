using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_StructMember
    {
        internal IntPtr name;
        internal IntPtr type;
        internal DDS_Boolean is_pointer;
        internal Int16 bits;
        internal DDS_Boolean is_key;
        internal Int32 id;
        internal DDS_Boolean is_optional;
    }
}
