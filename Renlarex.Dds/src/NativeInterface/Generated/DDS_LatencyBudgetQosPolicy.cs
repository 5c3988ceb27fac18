namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LatencyBudgetQosPolicy
	{
		internal DDS_Duration_t duration;
	}
}
