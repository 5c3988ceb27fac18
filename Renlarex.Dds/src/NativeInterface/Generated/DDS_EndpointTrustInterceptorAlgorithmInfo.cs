namespace Renlarex.Dds.NativeInterface.Generated
{
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EndpointTrustInterceptorAlgorithmInfo
	{
		internal uint required_mask;
		internal uint supported_mask;
	}
}
