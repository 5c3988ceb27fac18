namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;


	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_EntityKind_t
	{
		DDS_UNKNOWN_ENTITY_KIND,
		DDS_PARTICIPANT_ENTITY_KIND,
		DDS_PUBLISHER_ENTITY_KIND,
		DDS_SUBSCRIBER_ENTITY_KIND,
		DDS_TOPIC_ENTITY_KIND,
		DDS_DATAREADER_ENTITY_KIND,
		DDS_DATAWRITER_ENTITY_KIND
	}
}
