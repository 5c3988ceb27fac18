using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    using ucdrInt64 = System.UInt64;
    using DDS_Boolean = Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct NDDS_Config_Logger
    {
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_instance", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_instance();
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_is_initialized", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean is_initialized();
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_preinit", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean preinit();
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_verbosity", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity get_verbosity(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_verbosity_by_category", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity get_verbosity_by_category(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogCategory category);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_verbosity_by_service", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity get_verbosity_by_service(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogService service);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_verbosity", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_verbosity(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity verbosity);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_verbosity_by_category", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_verbosity_by_category(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogCategory category, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity verbosity);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_verbosity_by_facility", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_verbosity_by_facility(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogFacility facility, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity verbosity);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_verbosity_by_service", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_verbosity_by_service(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogService service, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity verbosity);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_verbosity_by_facility", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogVerbosity get_verbosity_by_facility(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogFacility facility);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_output_file", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_output_file(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_output_file", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_output_file(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr @out);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_output_file_name", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_output_file_name(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr file_name);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_output_file_set", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_output_file_set(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr file_preffix, global::System.IntPtr file_suffix, int max_capacity, int max_files);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_print_format", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogPrintFormat get_print_format(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_print_format_by_log_level", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogPrintFormat get_print_format_by_log_level(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogLevel log_level);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_print_format", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_print_format(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogPrintFormat print_format);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_print_format_by_log_level", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_print_format_by_log_level(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogPrintFormat print_format, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LogLevel log_level);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_mode", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_mode(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LoggerMode mode);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_emergency", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void emergency(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_alert", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void alert(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_critical", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void critical(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_error", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void error(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_warning", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void warning(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_notice", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void notice(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_informational", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void informational(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_debug", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void debug(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, global::System.IntPtr msg);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_output_device", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_output_device(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_output_device", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_output_device(global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, ref global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LoggerDevice device);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_createADVLOGLoggerDevice", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr createADVLOGLoggerDevice(ref global::Renlarex.Dds.NativeInterface.Generated.NDDS_Config_LoggerDevice device);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_security_instrumentation_mask", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_security_instrumentation_mask(uint mask);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_get_security_instrumentation_mask", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint get_security_instrumentation_mask();
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_user_instrumentation_mask", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void set_user_instrumentation_mask(uint mask);
		[DllImport("nddsc", EntryPoint="NDDS_Config_Logger_set_clock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean set_clock(ref global::Renlarex.Dds.NativeInterface.Generated.RENLAREXClock clock);

		internal System.IntPtr Ptr { get; set; }
        public static implicit operator System.IntPtr(NDDS_Config_Logger handle) => handle.Ptr;
        public static implicit operator NDDS_Config_Logger(System.IntPtr ptr) => new NDDS_Config_Logger { Ptr = ptr };

        internal void CheckResult()
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(Ptr);
        }
	}
}
