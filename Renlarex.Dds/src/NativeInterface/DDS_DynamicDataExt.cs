// Missing piece of the vendored DDS library: native dynamic-data entry points of nddsc that
// return their value through an out parameter or take arrays as raw pointers, beside the
// generated DDS_DynamicData class. They load the native library on first call.
namespace Renlarex.Dds.NativeInterface
{
    using System;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    using Renlarex.Types;

    /// <summary>
    /// The dynamic-data accessors whose value is returned through an out parameter, and the
    /// creation of an untyped sample.
    /// </summary>
    internal static class DDS_DynamicDataExt
    {
        /// <summary>
        /// Creates a sample for the type that type points to, reading property through a read-only
        /// reference; the result is a raw pointer, and ReturnCode.CheckResult turns a zero pointer
        /// into a DdsException.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new(IntPtr type, in DDS_DynamicDataProperty_t property);

        /// <summary>
        /// Each getter below writes the member's value into value_out and returns a code to pass to
        /// ReturnCode.CheckResult before value_out is used; the member is named through
        /// member_name, a pointer to a native string, together with member_id.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_long", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_long(DDS_DynamicData self, out int value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_short", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_short(DDS_DynamicData self, out short value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulong(DDS_DynamicData self, out uint value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ushort", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ushort(DDS_DynamicData self, out ushort value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_float", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_float(DDS_DynamicData self, out float value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_double", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_double(DDS_DynamicData self, out double value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longdouble", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longdouble(DDS_DynamicData self, out LongDouble value_out, IntPtr member_name, int member_id);

        /// <summary>
        /// The value comes back as DDS_Boolean, not bool, so callers compare it with DDS_Boolean
        /// values, as ReturnCode does.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_boolean", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_boolean(DDS_DynamicData self, out DDS_Boolean value_out, IntPtr member_name, int member_id);

        /// <summary>
        /// The wide character comes back as a raw 16-bit ushort, not a char, so turning it into
        /// text is left to the caller.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_wchar", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_wchar(DDS_DynamicData self, out ushort value_out, IntPtr member_name, int member_id);

        /// <summary>
        /// A char member comes back as one byte, the same managed type as an octet, so the method
        /// chosen, not the out type, decides which native accessor runs.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_char", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_char(DDS_DynamicData self, out byte value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_octet", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_octet(DDS_DynamicData self, out byte value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longlong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longlong(DDS_DynamicData self, out long value_out, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulonglong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulonglong(DDS_DynamicData self, out ulong value_out, IntPtr member_name, int member_id);

        /// <summary>
        /// The setters take member_name and member_id before the value, the reverse of the getters,
        /// where the out value comes first.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_longdouble", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_longdouble(DDS_DynamicData self, IntPtr member_name, int member_id, LongDouble value);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_char", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_char(DDS_DynamicData self, IntPtr member_name, int member_id, byte value);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_octet", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_octet(DDS_DynamicData self, IntPtr member_name, int member_id, byte value);

        /// <summary>
        /// type_out is passed by ref, so it carries the caller's pointer in and receives the
        /// member's type pointer out.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_member_type(DDS_DynamicData self, ref IntPtr type_out, IntPtr member_name, int member_id);

        /// <summary>
        /// Array getters take the target buffer and the length as raw pointers, so the caller must
        /// provide native memory for the elements and a pointer to the length.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longdouble_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longdouble_array(DDS_DynamicData self, IntPtr array, IntPtr length, IntPtr member_name, int member_id);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_boolean_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_boolean_array(DDS_DynamicData self, IntPtr array, IntPtr length, IntPtr member_name, int member_id);

        /// <summary>
        /// Array setters take the element count by value as a uint, unlike the getters, which take
        /// the length through a pointer.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_longdouble_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_longdouble_array(DDS_DynamicData self, IntPtr member_name, int member_id, uint length, IntPtr array);

        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_boolean_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_boolean_array(DDS_DynamicData self, IntPtr member_name, int member_id, uint length, IntPtr array);

        /// <summary>
        /// The managed name get_discriminator maps to the native get_discriminator_value; the
        /// discriminator comes back through value_out as an int, with a return code to check.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_discriminator_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_discriminator(DDS_DynamicData self, out int value_out);
    }
}
