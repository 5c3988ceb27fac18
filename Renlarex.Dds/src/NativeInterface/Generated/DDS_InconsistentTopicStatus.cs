namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_InconsistentTopicStatus
	{
		internal int total_count;
		internal int total_count_change;

		[DllImport("nddsc", EntryPoint = "DDS_InconsistentTopicStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t initialize(
			out DDS_InconsistentTopicStatus self);
	
		[DllImport("nddsc", EntryPoint = "DDS_InconsistentTopicStatus_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t copy(
			ref DDS_InconsistentTopicStatus self,
			in DDS_InconsistentTopicStatus source);
	
	 	[DllImport("nddsc", EntryPoint = "DDS_InconsistentTopicStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t finalize(
			ref DDS_InconsistentTopicStatus self);
	
		[DllImport("nddsc", EntryPoint = "DDS_InconsistentTopicStatus_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_InconsistentTopicStatus left,
			in DDS_InconsistentTopicStatus right);
	}
}
