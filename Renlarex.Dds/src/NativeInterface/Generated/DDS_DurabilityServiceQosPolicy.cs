namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DurabilityServiceQosPolicy
	{
		internal DDS_Duration_t service_cleanup_delay;
		internal DDS_HistoryQosPolicyKind history_kind;
		internal int history_depth;
		internal int max_samples;
		internal int max_instances;
		internal int max_samples_per_instance;
	}

}
