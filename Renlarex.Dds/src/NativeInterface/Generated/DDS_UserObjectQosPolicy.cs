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
    internal struct DDS_UserObjectQosPolicy
    {
        internal DDS_UserObjectSettings_t participant_user_object;
        internal DDS_UserObjectSettings_t topic_user_object;
        internal DDS_UserObjectSettings_t content_filtered_topic_user_object;
        internal DDS_UserObjectSettings_t publisher_user_object;
        internal DDS_UserObjectSettings_t data_writer_user_object;
        internal DDS_UserObjectSettings_t subscriber_user_object;
        internal DDS_UserObjectSettings_t data_reader_user_object;
        internal DDS_UserObjectSettings_t read_condition_user_object;
        internal DDS_UserObjectSettings_t query_condition_user_object;
        internal DDS_UserObjectSettings_t index_condition_user_object;
        internal DDS_UserObjectSettings_t flow_controller_user_object;
    }
}
