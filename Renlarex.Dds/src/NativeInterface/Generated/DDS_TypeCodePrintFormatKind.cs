using System;

using DDS_Long = System.Int32;
using DDS_UnsignedLong = System.UInt32;
using DDS_LongLong = System.Int64;
using DDS_UnsignedLongLong = System.UInt64;
using DDS_Short = System.Int16;
using DDS_UnsignedShort = System.UInt16;
using DDS_Char = System.Char;
using DDS_Octet = System.Byte;
using DDS_Float = System.Single;
using DDS_Double = System.Double;
using DDS_Boolean = Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_TypeCodePrintFormatKind
    {
        DDS_TYPE_CODE_PRINT_KIND_IDL,
        DDS_TYPE_CODE_PRINT_KIND_XML
    }
}
