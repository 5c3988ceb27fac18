/*
 * Defines managed mirrors of native logging, version, heap-monitoring, network-capture,
 * instance-handle, partition and listener structs, together with the native functions that act on
 * some of them. Each struct uses LayoutKind.Sequential, so fields sit in declaration order with C
 * alignment and must match the native definition exactly. Static extern methods declared inside a
 * struct add nothing to its size. Function and string slots are plain IntPtr, which leaves
 * lifetime and marshaling to callers. Several structs nest others by value, so their size grows
 * with the nested type.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0162 // Unreachable code left over from templating
#pragma warning disable CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Renlarex.Dds.NativeInterface.Generated {
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct NDDS_Config_LibraryVersion_t {
        /// <summary>
        /// Declaration order major, minor, release, build fixes the byte offsets, and reordering or
        /// inserting a field would shift every later offset.
        /// </summary>
        internal int major;
        internal int minor;
        /// <summary>
        /// A C# char is two bytes, but under StructLayout's default CharSet.Ansi the marshaler
        /// converts this field to one byte. That makes the struct non-blittable and copied on each
        /// crossing, and build follows after padding to int alignment.
        /// </summary>
        internal char release;
        internal int build;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct NDDS_Config_LogMessage {
        /// <summary>
        /// Marshal.PtrToStringAnsi copies this text into a managed string that stays usable
        /// independently of the struct.
        /// </summary>
        internal IntPtr text;
        /// <summary>
        /// level and facility are int-backed enums of four bytes each. Facility values are sparse
        /// (1, 10, 22, 23), so casting an arbitrary int such as 2 yields a value with no named
        /// member.
        /// </summary>
        internal NDDS_Config_LogLevel level;
        internal DDS_Boolean is_security_message;
        internal uint message_id;
        /// <summary>
        /// DDS_Duration_t is embedded by value, so its whole layout sits inline here and the offset
        /// of facility depends on it.
        /// </summary>
        internal DDS_Duration_t timestamp;
        internal NDDS_Config_LogFacility facility;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct NDDS_Config_LoggerDevice {
        /// <summary>
        /// Each field is a pointer-sized slot. When a slot is filled from
        /// Marshal.GetFunctionPointerForDelegate, the delegate must stay reachable while native
        /// code may call it, or the garbage collector can reclaim it.
        /// </summary>
        internal IntPtr device_data;
        internal IntPtr write;
        internal IntPtr close;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct NDDS_Utility_HeapMonitoringParams_t {
        /// <summary>
        /// Both enums are int-backed and start at 0, so
        /// default(NDDS_Utility_HeapMonitoringParams_t) selects the value-0 member of each.
        /// </summary>
        internal NDDS_Utility_HeapMonitoringSnapshotOutputFormat snapshot_output_format;
        internal NDDS_Utility_HeapMonitoringSnapshotContentFormat snapshot_content_format;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct NDDS_Utility_NetworkCaptureParams_t {
        /// <summary>
        /// transports and checkpoint_thread_settings are embedded by value, so the offsets of the
        /// int fields after them depend on those types' sizes.
        /// </summary>
        internal DDS_StringSeq transports;
        internal int dropped_content;
        internal int traffic;
        internal DDS_Boolean parse_encrypted_content;
        internal DDS_ThreadSettings_t checkpoint_thread_settings;
        internal int frame_queue_size;
        /// <summary>
        /// With out, a fresh unassigned local can be filled entirely by the native side, whereas a
        /// struct made with default holds all-zero fields.
        /// </summary>
        [DllImport("nddsc", EntryPoint="NDDS_Utility_NetworkCaptureParams_t_initialize", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void initialize(
            out NDDS_Utility_NetworkCaptureParams_t self);
        /// <summary>
        /// ref passes the caller's own storage, so any fields the native side resets are visible to
        /// the caller after the call.
        /// </summary>
        [DllImport("nddsc", EntryPoint="NDDS_Utility_NetworkCaptureParams_t_finalize", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void finalize(
            ref NDDS_Utility_NetworkCaptureParams_t self);
        /// <summary>
        /// Only self is writable, because from goes by in. The IntPtr return value reaches the
        /// caller unchecked.
        /// </summary>
        [DllImport("nddsc", EntryPoint="NDDS_Utility_NetworkCaptureParams_t_copy", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref NDDS_Utility_NetworkCaptureParams_t self,
            in NDDS_Utility_NetworkCaptureParams_t from);
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct PRESInstanceHandle {
        /// <summary>
        /// Both handles go by in, so neither is modified, and the caller gets only the int result.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_compare", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int compare(
            in PRESInstanceHandle me,
            in PRESInstanceHandle handle);
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_copy", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void copy(
            ref PRESInstanceHandle dst,
            in PRESInstanceHandle src);
        /// <summary>
        /// isNil, isProtected and isV2 return RENLAREXBool rather than bool, which keeps the native
        /// boolean width.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_isNil", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool isNil(
            in PRESInstanceHandle me);
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_isProtected", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool isProtected(
            in PRESInstanceHandle me);
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_isV2", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool isV2(
            in PRESInstanceHandle me);
        /// <summary>
        /// Takes no handle. It maps the two flags to an int, the same type as the isValid field
        /// below.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_getInstanceHandleIsValidValue", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int getInstanceHandleIsValidValue(
            RENLAREXBool useV2Encapsulation,
            RENLAREXBool useKeyProtection);
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_isInstanceHandleCompatible", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool isInstanceHandleCompatible(
            in PRESInstanceHandle me,
            RENLAREXBool useV2Encapsulation,
            RENLAREXBool useKeyProtection);
        /// <summary>
        /// guid is untyped, so nothing checks the size of what it points at. me is ref and is
        /// filled in place.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESInstanceHandle_fromGuid", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void fromGuid(
            ref PRESInstanceHandle me,
            IntPtr guid);
        /// <summary>
        /// The layout is just keyHash followed by isValid, since the extern methods above take no
        /// space.
        /// </summary>
        internal MIGRtpsKeyHash keyHash;
        internal int isValid;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct PRESPartitionQosPolicy {
        /// <summary>
        /// delimiter is a C# char, and DllImport's default CharSet.Ansi marshals it as one byte, so
        /// only characters representable in the ANSI code page arrive intact.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESPartitionQosPolicy_hasMatchingElement", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool hasMatchingElement(
            in PRESPartitionQosPolicy self,
            in PRESPartitionQosPolicy other,
            char delimiter,
            RENLAREXBool allowNoPartition,
            RENLAREXBool defaultPartitionMatchAll);
        [DllImport("nddscore", EntryPoint="PRESPartitionQosPolicy_compare", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int compare(
            in PRESPartitionQosPolicy left,
            in PRESPartitionQosPolicy right);
        /// <summary>
        /// As the only field, it gives the policy exactly the layout of PRESSequenceString.
        /// </summary>
        internal PRESSequenceString name;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct PRESPsReaderListener {
        /// <summary>
        /// Eight pointer-sized slots in a fixed order. A missing or reordered slot shifts every
        /// later one to the wrong offset, and the delegate-lifetime rule from
        /// NDDS_Config_LoggerDevice applies here too.
        /// </summary>
        internal IntPtr onRequestedDeadlineMissed;
        internal IntPtr onRequestedIncompatibleQos;
        internal IntPtr onSampleRejected;
        internal IntPtr onLivelinessChanged;
        internal IntPtr onSampleLost;
        internal IntPtr onSubscriptionMatch;
        internal IntPtr onDataAvailable;
        internal IntPtr onLivelinessUpdated;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct PRESSequenceString {
        [DllImport("nddscore", EntryPoint="PRESSequenceString_copy", CallingConvention=CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(
            ref PRESSequenceString dst,
            in PRESSequenceString src);
        /// <summary>
        /// self is ref, so it must refer to existing storage. maximumLength is a uint, and
        /// stringValue is a raw pointer owned by the caller.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESSequenceString_initializeFromString", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void initializeFromString(
            ref PRESSequenceString self,
            uint maximumLength,
            IntPtr stringValue);
        /// <summary>
        /// With out, an unassigned local can be passed, and the native side fills every field.
        /// </summary>
        [DllImport("nddscore", EntryPoint="PRESSequenceString_initialize", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void initialize(
            out PRESSequenceString self);
        [DllImport("nddscore", EntryPoint="PRESSequenceString_finalize", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void finalize(
            ref PRESSequenceString self);
        /// <summary>
        /// _maximum comes before _length, and str follows them, matching the native field order.
        /// </summary>
        internal uint _maximum;
        internal uint _length;
        internal IntPtr str;
    }
    [StructLayout(LayoutKind.Sequential), GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct PRESParticipantChannelReaderListener {
        /// <summary>
        /// _parent comes first, so a pointer to this struct is also a pointer to its
        /// PRESPsReaderListener, as under C's first-member rule.
        /// </summary>
        internal PRESPsReaderListener _parent;
        /// <summary>
        /// An opaque pointer-sized slot that follows the eight listener slots.
        /// </summary>
        internal IntPtr _data;
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
#pragma warning restore CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning restore CS0162 // Unreachable code left over from templating
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
