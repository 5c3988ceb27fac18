/*
 * Declares P/Invoke entry points into the native nddsc and nddscore libraries for string buffers,
 * heap and network-capture diagnostics, library version queries and string-array setup. Each
 * declaration uses the Cdecl convention and passes strings and buffers as raw IntPtr values, so
 * callers do all marshaling themselves: text must first be copied into unmanaged, null-terminated
 * memory, and returned pointers must be read with Marshal methods. No member keeps state. The
 * runtime loads each library by name on the first call that needs it, and throws
 * DllNotFoundException or EntryPointNotFoundException if the library or symbol cannot be found.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS0162 // Unreachable code left over from templating
#pragma warning disable CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Renlarex.Dds.NativeInterface.Generated {
    /// <summary>
    /// Holds no fields, and each member is an extern whose body lives in the native library named
    /// in its attribute, so nothing here runs managed code.
    /// </summary>
    internal static class GlobalFunctions {
        /// <summary>
        /// Length is a signed int here, while DDS_Wstring_alloc takes a uint, so converting a size
        /// between the two calls needs an explicit cast.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_String_alloc(
            int length);

        /// <summary>
        /// Both argument and result are raw pointers. A managed string must first be copied out,
        /// for example with Marshal.StringToHGlobalAnsi, and that temporary buffer stays the
        /// caller's to release with Marshal.FreeHGlobal after the call.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_String_dup(
            IntPtr str);

        /// <summary>
        /// string_ptr goes by value as an IntPtr, so the marshaler never writes back into the
        /// caller's variable, and the returned pointer is the only result the managed side
        /// receives.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_String_replace(
            IntPtr string_ptr,
            IntPtr new_value);

        /// <summary>
        /// Same shape as DDS_String_replace: two raw pointers in and one raw pointer back, with no
        /// marshaling help.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_String_append(
            IntPtr string_ptr,
            IntPtr append_ptr);

        /// <summary>
        /// Only the pointed-to memory is affected, and the caller's IntPtr keeps its old value, so
        /// it must not be passed to any other call afterward.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void DDS_String_free(
            IntPtr str);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_String_get_typecode();

        /// <summary>
        /// Because length is a uint, a negative C# int needs an explicit cast and then wraps to a
        /// large value, so -1 becomes 4294967295.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_Wstring_alloc(
            uint length);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr DDS_Wstring_replace(
            IntPtr string_ptr,
            IntPtr new_value);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void DDS_Wstring_free(
            IntPtr str);

        /// <summary>
        /// Resolved from nddscore rather than nddsc, so both native libraries must be loadable. The
        /// int result can size a byte[] before a Marshal.Copy from the same pointer.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int RENLAREXOsapiUtility_strlenFnc(
            IntPtr str);

        /// <summary>
        /// filename must point at a null-terminated buffer that stays valid for the whole call.
        /// print_details and the result use Helpers.DDS_Boolean rather than bool, so the value
        /// crosses the boundary in that type's own layout.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_take_heap_snapshot(
            IntPtr filename,
            Helpers.DDS_Boolean print_details);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_enable_heap_monitoring();

        /// <summary>
        /// With in, the marshaler passes a pointer to the caller's struct and copies nothing back.
        /// The struct holds two int-backed enum fields.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_enable_heap_monitoring_w_params(
            in NDDS_Utility_HeapMonitoringParams_t @params);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void NDDS_Utility_disable_heap_monitoring();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_pause_heap_monitoring();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_resume_heap_monitoring();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_enable_network_capture();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_disable_network_capture();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_start_network_capture(
            IntPtr filename);

        /// <summary>
        /// The participant is passed by value as DDS_DomainParticipant, and each _for_participant
        /// variant below takes it the same way.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_start_network_capture_for_participant(
            DDS_DomainParticipant participant,
            IntPtr filename);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_start_network_capture_w_params(
            IntPtr filename,
            in NDDS_Utility_NetworkCaptureParams_t @params);

        /// <summary>
        /// Combines the two preceding overloads. Cdecl passes arguments by position, so the order
        /// participant, filename, params must stay as declared.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_start_network_capture_w_params_for_participant(
            DDS_DomainParticipant participant,
            IntPtr filename,
            in NDDS_Utility_NetworkCaptureParams_t @params);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_stop_network_capture();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_stop_network_capture_for_participant(
            DDS_DomainParticipant participant);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_pause_network_capture();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_pause_network_capture_for_participant(
            DDS_DomainParticipant participant);

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_resume_network_capture();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_resume_network_capture_for_participant(
            DDS_DomainParticipant participant);

        /// <summary>
        /// The params struct goes by in, so this call cannot change the caller's copy through the
        /// marshaler.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean NDDS_Utility_set_default_network_capture_params(
            in NDDS_Utility_NetworkCaptureParams_t @params);

        /// <summary>
        /// functionName is a raw pointer to a null-terminated name buffer that the caller owns.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void RENLAREXOsapiHeapContextScope_enterTestFunction(
            IntPtr functionName);

        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void RENLAREXOsapiHeapContextScope_leaveTestFunction();

        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void RENLAREXOsapiHeapContextScope_finalizeTestSupport();

        /// <summary>
        /// Frees memory obtained from RENLAREXOsapiHeap_allocateStructureFunc. Do not mix this with
        /// the DDS_String functions.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void RENLAREXOsapiHeap_freeStructureFunc(
            IntPtr ptr);

        /// <summary>
        /// length is an int, so a size from Marshal.SizeOf can be passed directly without a cast.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr RENLAREXOsapiHeap_allocateStructureFunc(
            int length);

        /// <summary>
        /// These four version calls return raw pointers. Marshal.PtrToStringAnsi copies the
        /// characters into a managed string and leaves the native buffer untouched.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Version_to_string();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Version_get_api_version();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Version_get_core_version();

        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Version_get_product_version();

        /// <summary>
        /// enable uses Helpers.DDS_Boolean, the same type that the heap and capture calls return.
        /// </summary>
        [DllImport("nddsc", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void NDDS_Config_enable_automatic_tss_cleanup(
            Helpers.DDS_Boolean enable);

        /// <summary>
        /// value is an untyped pointer to the array. length and maximumStringLength are uint, and
        /// type is the primitive element kind passed along to the native side.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.RENLAREXBool RENLAREXCdrType_initStringArray(
            IntPtr value,
            uint length,
            uint maximumStringLength,
            RENLAREXCdrPrimitiveType type);

        /// <summary>
        /// Differs from RENLAREXCdrType_initStringArray by an extra memoryManager pointer in second
        /// position and by naming its bound maximumStringSize.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.RENLAREXBool RENLAREXCdrType_initStringArrayWMemoryManager(
            IntPtr value,
            IntPtr memoryManager,
            uint length,
            uint maximumStringSize,
            RENLAREXCdrPrimitiveType type);

        /// <summary>
        /// Takes the same value, length and type as the matching init call, but no maximum size.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.RENLAREXBool RENLAREXCdrType_finalizeStringArray(
            IntPtr value,
            uint length,
            RENLAREXCdrPrimitiveType type);

        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern Helpers.RENLAREXBool RENLAREXCdrType_finalizeStringArrayWMemoryManager(
            IntPtr value,
            uint length,
            RENLAREXCdrPrimitiveType type);

        /// <summary>
        /// self is an IntPtr, so any pointer type-checks here, and the marshaler cannot verify what
        /// it points at.
        /// </summary>
        [DllImport("nddscore", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int RENLAREXCdrTypeCode_get_stream_length(
            IntPtr self);
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
#pragma warning restore CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning restore CS0162 // Unreachable code left over from templating
