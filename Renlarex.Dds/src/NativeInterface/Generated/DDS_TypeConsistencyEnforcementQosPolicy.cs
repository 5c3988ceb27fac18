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
    internal struct DDS_TypeConsistencyEnforcementQosPolicy
    {
        internal DDS_TypeConsistencyKind kind;
        internal DDS_Boolean ignore_sequence_bounds;
        internal DDS_Boolean ignore_string_bounds;
        internal DDS_Boolean ignore_member_names;
        internal DDS_Boolean prevent_type_widening;
        internal DDS_Boolean force_type_validation;
        internal DDS_Boolean ignore_enum_literal_names;
    }
}
