using System.CodeDom.Compiler;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
internal enum DDS_CdrPaddingKind
{
    DDS_ZERO_CDR_PADDING,
    DDS_NOT_SET_CDR_PADDING,
    DDS_AUTO_CDR_PADDING
}
}
