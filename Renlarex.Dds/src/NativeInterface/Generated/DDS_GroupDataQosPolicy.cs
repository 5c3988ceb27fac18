namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_GroupDataQosPolicy
	{
		internal DDS_OctetSeq value;

		[DllImport("nddsc", EntryPoint = "DDS_GroupDataQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_GroupDataQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_GroupDataQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_GroupDataQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_GroupDataQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_GroupDataQosPolicy self,
			in DDS_GroupDataQosPolicy from);
	}
}
