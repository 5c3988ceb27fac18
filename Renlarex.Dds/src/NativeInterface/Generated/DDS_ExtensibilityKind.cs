using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated
{
	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_ExtensibilityKind
	{
		DDS_FINAL_EXTENSIBILITY,
		DDS_EXTENSIBLE_EXTENSIBILITY,
		DDS_MUTABLE_EXTENSIBILITY
	}
}
