namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EntityFactoryQosPolicy
	{
		internal DDS_Boolean autoenable_created_entities;
	}
}
