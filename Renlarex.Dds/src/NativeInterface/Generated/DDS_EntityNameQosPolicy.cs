namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EntityNameQosPolicy
	{
		internal IntPtr name;   
		internal IntPtr role_name; 

		[DllImport("nddsc", EntryPoint = "DDS_EntityNameQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_EntityNameQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_EntityNameQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_EntityNameQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_EntityNameQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_EntityNameQosPolicy self,
			in DDS_EntityNameQosPolicy from);

	}
}
