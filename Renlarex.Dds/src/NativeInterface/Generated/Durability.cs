namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_DurabilityQosPolicyKind
	{
		DDS_VOLATILE_DURABILITY_QOS,
		DDS_TRANSIENT_LOCAL_DURABILITY_QOS,
		DDS_TRANSIENT_DURABILITY_QOS,
		DDS_PERSISTENT_DURABILITY_QOS
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DurabilityQosPolicy
	{
		internal DDS_DurabilityQosPolicyKind kind;
		internal DDS_Boolean direct_communication;
		internal int writer_depth;
		internal DDS_PersistentStorageSettings storage_settings;

		[DllImport("nddsc", EntryPoint = "DDS_DurabilityQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_DurabilityQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_DurabilityQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_DurabilityQosPolicy self);

		[DllImport("nddsc", EntryPoint = "DDS_DurabilityQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_DurabilityQosPolicy self,
			in DDS_DurabilityQosPolicy from);
	}

}
