namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_LivelinessQosPolicyKind
	{
		DDS_AUTOMATIC_LIVELINESS_QOS,
		DDS_MANUAL_BY_PARTICIPANT_LIVELINESS_QOS,
		DDS_MANUAL_BY_TOPIC_LIVELINESS_QOS
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LivelinessQosPolicy
	{
		internal DDS_LivelinessQosPolicyKind kind;
		internal DDS_Duration_t lease_duration;
		internal int assertions_per_lease_duration;
	}
}
