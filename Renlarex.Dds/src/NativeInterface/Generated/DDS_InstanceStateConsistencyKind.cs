namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_InstanceStateConsistencyKind
	{
		DDS_NO_RECOVER_INSTANCE_STATE_CONSISTENCY,
		DDS_RECOVER_INSTANCE_STATE_CONSISTENCY
	}
}
