namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_InstanceStateKind
	{
		UNKNOWN_ENUMERATORS
	}
}
