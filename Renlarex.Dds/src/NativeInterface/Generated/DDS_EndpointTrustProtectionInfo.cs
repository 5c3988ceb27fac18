namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EndpointTrustProtectionInfo
	{

		internal uint bitmask;
		internal uint plugin_bitmask;
	}

}
