namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LivelinessChangedStatus
	{
		internal int alive_count;
		internal int not_alive_count;
		internal int alive_count_change;
		internal int not_alive_count_change;
		internal DDS_InstanceHandle_t last_publication_handle;

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessChangedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t initialize(
			out DDS_LivelinessChangedStatus self);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessChangedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t copy(
			ref DDS_LivelinessChangedStatus self,
			in DDS_LivelinessChangedStatus source);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessChangedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_ReturnCode_t finalize(
			ref DDS_LivelinessChangedStatus self);

		[DllImport("nddsc", EntryPoint = "DDS_LivelinessChangedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_LivelinessChangedStatus left,
			in DDS_LivelinessChangedStatus right);
	}
}
