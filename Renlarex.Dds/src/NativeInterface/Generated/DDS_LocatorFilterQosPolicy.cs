namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;


	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LocatorFilterQosPolicy
	{
		internal DDS_LocatorFilterSeq locator_filters;
		internal IntPtr filter_name;

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilterQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_LocatorFilterQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilterQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_LocatorFilterQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilterQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_LocatorFilterQosPolicy self,
			in DDS_LocatorFilterQosPolicy from);

	}
}
