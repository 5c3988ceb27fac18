namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_ExclusiveAreaQosPolicy
	{
		internal Helpers.DDS_Boolean use_shared_exclusive_area;
		internal int level;
	}
}
