namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_Duration_t
	{
		internal int sec;
		internal uint nanosec;
	}
}
