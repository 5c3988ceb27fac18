namespace Renlarex.Dds.NativeInterface.Generated
{

	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.InteropServices;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_MonitoringDedicatedParticipantSettings
	{
		internal DDS_Boolean enable;
		internal int domain_id; 
		internal IntPtr participant_qos_profile_name; 
		internal DDS_StringSeq collector_initial_peers; 

		[DllImport("nddsc", EntryPoint = "DDS_MonitoringDedicatedParticipantSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void initialize(
			out DDS_MonitoringDedicatedParticipantSettings self);

		[DllImport("nddsc", EntryPoint = "DDS_MonitoringDedicatedParticipantSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize(
			ref DDS_MonitoringDedicatedParticipantSettings self);

		[DllImport("nddsc", EntryPoint = "DDS_MonitoringDedicatedParticipantSettings_copy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr copy(
			ref DDS_MonitoringDedicatedParticipantSettings self,
			in DDS_MonitoringDedicatedParticipantSettings from);

		[DllImport("nddsc", EntryPoint = "DDS_MonitoringDedicatedParticipantSettings_equals", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean equals(
			in DDS_MonitoringDedicatedParticipantSettings left,
			in DDS_MonitoringDedicatedParticipantSettings right);
	}
}
