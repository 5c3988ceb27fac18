namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EventQosPolicy
	{
		internal DDS_ThreadSettings_t thread;
		internal int initial_count;
		internal int max_count;  

		[DllImport("nddsc", EntryPoint = "DDS_EventQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_EventQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_EventQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_EventQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_EventQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_EventQosPolicy self,
			in DDS_EventQosPolicy from);
	}

}
