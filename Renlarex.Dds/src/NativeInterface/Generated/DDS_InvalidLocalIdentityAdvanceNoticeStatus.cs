namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_InvalidLocalIdentityAdvanceNoticeStatus
	{
		internal DDS_Time_t expiration_time;

		[DllImport("nddsc", EntryPoint = "DDS_InvalidLocalIdentityAdvanceNoticeStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t initialize(
			out DDS_InvalidLocalIdentityAdvanceNoticeStatus self);
	
		[DllImport("nddsc", EntryPoint = "DDS_InvalidLocalIdentityAdvanceNoticeStatus_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t copy(
			ref DDS_InvalidLocalIdentityAdvanceNoticeStatus self,
			in DDS_InvalidLocalIdentityAdvanceNoticeStatus source);
	
		[DllImport("nddsc", EntryPoint = "DDS_InvalidLocalIdentityAdvanceNoticeStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t finalize(
			ref DDS_InvalidLocalIdentityAdvanceNoticeStatus self);
	
		[DllImport("nddsc", EntryPoint = "DDS_InvalidLocalIdentityAdvanceNoticeStatus_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_InvalidLocalIdentityAdvanceNoticeStatus left,
			in DDS_InvalidLocalIdentityAdvanceNoticeStatus right);
	}
}
