using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_DynamicData : SafeHandle
    {
        private readonly Func<IntPtr, bool> deleteFunc;
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_one_based_indexing", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t one_based_indexing(
            DDS_DynamicData self,
            Helpers.DDS_Boolean one_based_indexing);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_bound", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean is_bound(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean initialize(
            DDS_DynamicData self,
            DDS_TypeCode type,
            in DDS_DynamicDataProperty_t property);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_initialize_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean initialize_ex(
            DDS_DynamicData self,
            DDS_TypeCode type,
            in DDS_DynamicDataProperty_t properties,
            Helpers.DDS_Boolean copy_type);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_valid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean is_valid(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new(
            DDS_TypeCode type,
            in DDS_DynamicDataProperty_t property);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void delete(IntPtr self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(
            DDS_DynamicData self,
            DDS_DynamicData src);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_equal", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean equal(
            DDS_DynamicData self,
            DDS_DynamicData other);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_clear_all_members", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t clear_all_members(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_clear_nonkey_members", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t clear_nonkey_members(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_clear_optional_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t clear_optional_member(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_clear_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t clear_member(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_compact", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t compact(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_buffer(
            DDS_DynamicData self,
            IntPtr storage,
            int size);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_cdr_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_cdr_buffer(
            DDS_DynamicData self,
            IntPtr buffer,
            uint length);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_cdr_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_cdr_buffer(
            DDS_DynamicData self,
            IntPtr length);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_buffer_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_buffer_size(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_cdr", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean is_cdr(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_discriminator", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_discriminator(
            DDS_DynamicData self,
            int discriminator);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_discriminator", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_discriminator(
            DDS_DynamicData self,
            IntPtr discriminator);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_discriminator_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_discriminator_info(
            DDS_DynamicData self,
            ref DDS_DynamicDataMemberInfo info);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_estimated_max_buffer_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_estimated_max_buffer_size(
            DDS_DynamicData self,
            IntPtr size);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_ensure_buffer_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t ensure_buffer_size(
            DDS_DynamicData self,
            int required_size);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t print(
            DDS_DynamicData self,
            IntPtr fp,
            int indent);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_to_stream", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_stream(
            DDS_DynamicData self,
            IntPtr stream);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_from_stream", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t from_stream(
            DDS_DynamicData self,
            IntPtr stream);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_from_cdr_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t from_cdr_buffer(
            DDS_DynamicData self,
            IntPtr buffer,
            uint length);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_to_cdr_buffer_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_cdr_buffer_ex(
            DDS_DynamicData self,
            IntPtr buffer,
            IntPtr length,
            short representation);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_to_cdr_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_cdr_buffer(
            DDS_DynamicData self,
            IntPtr buffer,
            IntPtr length);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string(
            DDS_DynamicData self,
            IntPtr str,
            IntPtr str_size,
            in DDS_PrintFormatProperty property);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_from_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t from_string(
            DDS_DynamicData self,
            IntPtr str,
            DDS_PrintFormatKind format_kind);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_serialized_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_serialized_size(
            DDS_DynamicData self,
            DDS_DynamicDataEncapsulationKind encapsulation_kind);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void get_info(
            DDS_DynamicData self,
            ref DDS_DynamicDataInfo info_out);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_to_key_stream", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_key_stream(
            DDS_DynamicData self,
            IntPtr stream);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_hashcodeI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_hashcodeI(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_bind_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t bind_type(
            DDS_DynamicData self,
            DDS_TypeCode type);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_unbind_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unbind_type(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_bind_complex_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t bind_complex_member(
            DDS_DynamicData self,
            DDS_DynamicData value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_unbind_complex_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unbind_complex_member(
            DDS_DynamicData self,
            DDS_DynamicData value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_type(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_type_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_TCKind get_type_kind(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_member_count(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_member_exists", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean member_exists(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_member_exists_in_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean member_exists_in_type(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_member_info(
            DDS_DynamicData self,
            ref DDS_DynamicDataMemberInfo info,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_representation_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_member_representation_count(
            DDS_DynamicData self,
            IntPtr member_name);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_representation_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_member_representation_info(
            DDS_DynamicData self,
            ref DDS_DynamicDataMemberInfo info,
            IntPtr member_name,
            uint representation_index);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_info_by_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_member_info_by_index(
            DDS_DynamicData self,
            ref DDS_DynamicDataMemberInfo info,
            uint index);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_member_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_member_type(
            DDS_DynamicData self,
            DDS_TypeCode type_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_member_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t is_member_key(
            DDS_DynamicData self,
            ref Helpers.DDS_Boolean is_key_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_string_encoding_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_string_encoding_kind(
            DDS_DynamicData self,
            ref DDS_DynamicDataStringEncodingKind kind_out);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_long", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_long(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_short", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_short(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulong(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ushort", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ushort(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_float", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_float(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_double", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_double(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_boolean", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_boolean(
            DDS_DynamicData self,
            ref Helpers.DDS_Boolean value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_char", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_char(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_octet", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_octet(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longlong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longlong(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulonglong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulonglong(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_wchar", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_wchar(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_int8", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_int8(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_uint8", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_uint8(
            DDS_DynamicData self,
            IntPtr value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_string(
            DDS_DynamicData self,
            IntPtr value,
            IntPtr size,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_wstring", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_wstring(
            DDS_DynamicData self,
            IntPtr value,
            IntPtr size,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_complex_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_complex_member(
            DDS_DynamicData self,
            DDS_DynamicData value_out,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_zero_copy_supported", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean is_zero_copy_supported(
            DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_is_native_format", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean is_native_format(DDS_DynamicData self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_long_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_long_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_short_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_short_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulong_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ushort_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ushort_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_float_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_float_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_double_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_double_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_boolean_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_boolean_array(
            DDS_DynamicData self,
            ref Helpers.DDS_Boolean array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_char_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_char_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_octet_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_octet_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longlong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longlong_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulonglong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulonglong_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_wchar_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_wchar_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_int8_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_int8_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_uint8_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_uint8_array(
            DDS_DynamicData self,
            IntPtr array,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_long_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_long_seq(
            DDS_DynamicData self,
            ref DDS_LongSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_short_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_short_seq(
            DDS_DynamicData self,
            ref DDS_ShortSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulong_seq(
            DDS_DynamicData self,
            ref DDS_UnsignedLongSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ushort_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ushort_seq(
            DDS_DynamicData self,
            ref DDS_UnsignedShortSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_float_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_float_seq(
            DDS_DynamicData self,
            ref DDS_FloatSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_double_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_double_seq(
            DDS_DynamicData self,
            ref DDS_DoubleSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_boolean_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_boolean_seq(
            DDS_DynamicData self,
            ref DDS_BooleanSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_char_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_char_seq(
            DDS_DynamicData self,
            ref DDS_CharSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_octet_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_octet_seq(
            DDS_DynamicData self,
            ref DDS_OctetSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_longlong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_longlong_seq(
            DDS_DynamicData self,
            ref DDS_LongLongSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_ulonglong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_ulonglong_seq(
            DDS_DynamicData self,
            ref DDS_UnsignedLongLongSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_wchar_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_wchar_seq(
            DDS_DynamicData self,
            ref DDS_WcharSeq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_int8_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_int8_seq(
            DDS_DynamicData self,
            ref DDS_Int8Seq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_uint8_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_uint8_seq(
            DDS_DynamicData self,
            ref DDS_UInt8Seq seq,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_get_serialized_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_serialized_member(
            DDS_DynamicData self,
            IntPtr bytes,
            IntPtr length,
            IntPtr member_name,
            int member_id);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_long", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_long(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            int value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_short", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_short(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            short value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulong(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ushort", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ushort(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            ushort value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_float", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_float(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            float value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_double", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_double(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            double value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_boolean", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_boolean(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            Helpers.DDS_Boolean value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_char", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_char(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            char value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_octet", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_octet(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            char value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_longlong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_longlong(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            long value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulonglong", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulonglong(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            ulong value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_wchar", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_wchar(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            ushort value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_int8", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_int8(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            char value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_uint8", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_uint8(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            char value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_string(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            IntPtr value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_wstring", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_wstring(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            IntPtr value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_complex_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_complex_member(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            DDS_DynamicData value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_long_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_long_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_short_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_short_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulong_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ushort_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ushort_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_float_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_float_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_double_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_double_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_boolean_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_boolean_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            in Helpers.DDS_Boolean array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_char_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_char_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_octet_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_octet_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_longlong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_longlong_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulonglong_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulonglong_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_wchar_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_wchar_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_int8_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_int8_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_uint8_array", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_uint8_array(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            uint length,
            IntPtr array);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_long_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_long_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_LongSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_short_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_short_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_ShortSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulong_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_UnsignedLongSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ushort_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ushort_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_UnsignedShortSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_float_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_float_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_FloatSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_double_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_double_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_DoubleSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_boolean_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_boolean_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_BooleanSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_char_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_char_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_CharSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_octet_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_octet_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_OctetSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_longlong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_longlong_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_LongLongSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_ulonglong_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_ulonglong_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_UnsignedLongLongSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_wchar_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_wchar_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_WcharSeq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_int8_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_int8_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_Int8Seq value);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicData_set_uint8_seq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_uint8_seq(
            DDS_DynamicData self,
            IntPtr member_name,
            int member_id,
            in DDS_UInt8Seq value);
        public DDS_DynamicData(
            IntPtr nativePtr,
            Func<IntPtr, bool> deleteFunc)
            : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }
        internal IntPtr Ptr
        {
            get
            {
                return handle;
            }
        }
        public override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }
        protected override bool ReleaseHandle()
        {
            bool retVal = deleteFunc(handle);
            handle = IntPtr.Zero;
            return retVal;
        }
    }
}
