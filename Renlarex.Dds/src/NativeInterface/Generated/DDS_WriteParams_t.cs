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
    internal struct DDS_WriteParams_t
    {
        [DllImport("nddsc", EntryPoint = "DDS_WriteParams_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize (out DDS_WriteParams_t self);

        [DllImport("nddsc", EntryPoint = "DDS_WriteParams_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize (ref DDS_WriteParams_t self);

        [DllImport("nddsc", EntryPoint = "DDS_WriteParams_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy (ref DDS_WriteParams_t self, in DDS_WriteParams_t from);


        internal DDS_Boolean replace_auto;
        internal DDS_SampleIdentity_t identity;
        internal DDS_SampleIdentity_t related_sample_identity;
        internal DDS_Time_t source_timestamp;
        internal DDS_Cookie_t cookie;
        internal DDS_InstanceHandle_t handle;
        internal DDS_Long priority;
        internal DDS_Boolean flush_on_write;
        internal DDS_Long flag;
        internal DDS_GUID_t source_guid;
        internal DDS_GUID_t related_source_guid;
        internal DDS_GUID_t related_reader_guid;
        internal DDS_GUID_t topic_query_guid;
        internal DDS_SequenceNumber_t related_epoch;
    }
}
