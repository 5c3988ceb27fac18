using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_ReturnCode_t
    {
        DDS_RETCODE_OK = 0,
        DDS_RETCODE_ERROR = 1,
        DDS_RETCODE_UNSUPPORTED = 2,
        DDS_RETCODE_BAD_PARAMETER = 3,
        DDS_RETCODE_PRECONDITION_NOT_MET = 4,
        DDS_RETCODE_OUT_OF_RESOURCES = 5,
        DDS_RETCODE_NOT_ENABLED = 6,
        DDS_RETCODE_IMMUTABLE_POLICY = 7,
        DDS_RETCODE_INCONSISTENT_POLICY = 8,
        DDS_RETCODE_ALREADY_DELETED = 9,
        DDS_RETCODE_TIMEOUT = 10,
        DDS_RETCODE_NO_DATA = 11,
        DDS_RETCODE_ILLEGAL_OPERATION = 12,
        DDS_RETCODE_NOT_ALLOWED_BY_SECURITY = 1000,
    }
}
