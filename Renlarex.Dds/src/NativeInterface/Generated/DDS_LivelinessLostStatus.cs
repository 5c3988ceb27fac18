namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LivelinessLostStatus
	{
		internal int total_count;
		internal int total_count_change;


		[DllImport("nddsc", EntryPoint = "DDS_LivelinessLostStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t initialize(
			out DDS_LivelinessLostStatus self);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessLostStatus_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t copy(
			ref DDS_LivelinessLostStatus self,
			in DDS_LivelinessLostStatus source);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessLostStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t finalize(
			ref DDS_LivelinessLostStatus self);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessLostStatus_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_LivelinessLostStatus left,
			in DDS_LivelinessLostStatus right);
	}
}
