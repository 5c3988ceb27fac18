namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LocatorFilter_t
	{
		internal DDS_LocatorSeq locators;
		internal IntPtr filter_expression;

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilter_t_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern RENLAREXBool initialize(out DDS_LocatorFilter_t self);

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilter_t_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(ref DDS_LocatorFilter_t self);

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilter_t_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern RENLAREXBool copy(
			ref DDS_LocatorFilter_t self, in DDS_LocatorFilter_t from);

		[DllImport("nddsc", EntryPoint = "DDS_LocatorFilter_t_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(in DDS_LocatorFilter_t left, in DDS_LocatorFilter_t right);
	}

}
