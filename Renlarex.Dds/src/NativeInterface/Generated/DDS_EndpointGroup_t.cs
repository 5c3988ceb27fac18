namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;
    
	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EndpointGroup_t
	{
		internal IntPtr role_name;
		internal int quorum_count;

		[DllImport("nddsc", EntryPoint = "DDS_EndpointGroup_t_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern RENLAREXBool initialize(out DDS_EndpointGroup_t self);

		[DllImport("nddsc", EntryPoint = "DDS_EndpointGroup_t_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(ref DDS_EndpointGroup_t self);

		[DllImport("nddsc", EntryPoint = "DDS_EndpointGroup_t_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern RENLAREXBool copy(ref DDS_EndpointGroup_t self, in DDS_EndpointGroup_t from);

		[DllImport("nddsc", EntryPoint = "DDS_EndpointGroup_t_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_EndpointGroup_t left, in DDS_EndpointGroup_t right);
	}
}
