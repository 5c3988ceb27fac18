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
    using Renlarex.Dds.NativeInterface.Helpers;

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_WireProtocolQosPolicyAutoKind
    {
        DDS_RTPS_AUTO_ID_FROM_IP,
        DDS_RTPS_AUTO_ID_FROM_MAC,
        DDS_RTPS_AUTO_ID_FROM_UUID
    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_WireProtocolQosPolicy
    {
        internal DDS_Long participant_id;
        internal DDS_UnsignedLong rtps_host_id;
        internal DDS_UnsignedLong rtps_app_id;
        internal DDS_UnsignedLong rtps_instance_id;
        internal DDS_RtpsWellKnownPorts_t rtps_well_known_ports;
        internal DDS_Long rtps_reserved_port_mask;
        internal DDS_WireProtocolQosPolicyAutoKind rtps_auto_id_kind;
        internal DDS_Boolean compute_crc;
        internal DDS_Boolean check_crc;
    }
}
