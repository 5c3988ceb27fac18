namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_LoggingQosPolicy
	{
		internal NDDS_Config_LogVerbosity verbosity;
		internal NDDS_Config_LogCategory category;
		internal NDDS_Config_LogPrintFormat print_format;
		internal IntPtr output_file;
		internal IntPtr output_file_suffix;
		internal int max_bytes_per_file;
		internal int max_files;

		[DllImport("nddsc", EntryPoint = "DDS_LoggingQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_LoggingQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_LoggingQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_LoggingQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_LoggingQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_LoggingQosPolicy self,
			in DDS_LoggingQosPolicy from);
	}
}
