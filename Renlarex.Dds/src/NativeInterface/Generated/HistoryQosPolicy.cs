namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_HistoryQosPolicyKind
	{
		DDS_KEEP_LAST_HISTORY_QOS,
		DDS_KEEP_ALL_HISTORY_QOS
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_HistoryQosPolicy
	{
		internal DDS_HistoryQosPolicyKind kind;
		internal int depth;
	}
}
