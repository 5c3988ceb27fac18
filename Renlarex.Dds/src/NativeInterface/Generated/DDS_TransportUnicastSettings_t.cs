using System;
using System.Runtime.InteropServices;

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
    using Renlarex.Dds.NativeInterface.Helpers;

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportUnicastSettings_t
    {
        [DllImport("nddsc", EntryPoint = "DDS_TransportUnicastSettings_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize (out DDS_TransportUnicastSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportUnicastSettings_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize (ref DDS_TransportUnicastSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportUnicastSettings_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy (ref DDS_TransportUnicastSettings_t self, in DDS_TransportUnicastSettings_t from);

        [DllImport("nddsc", EntryPoint = "DDS_TransportUnicastSettings_t_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals (in DDS_TransportUnicastSettings_t left, in DDS_TransportUnicastSettings_t right);


        internal DDS_StringSeq transports;
        internal DDS_Long receive_port;
    }
}
