using System.CodeDom.Compiler;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
internal enum DDS_DataReaderInstanceRemovalKind
{
    UNKNOWN_VALUE_DDS_NO_INSTANCE_REMOVAL,
    UNKNOWN_VALUE_DDS_EMPTY_INSTANCE_REMOVAL,
    UNKNOWN_VALUE_DDS_FULLY_PROCESSED_INSTANCE_REMOVAL,
    UNKNOWN_VALUE_DDS_ANY_INSTANCE_REMOVAL
}

}
