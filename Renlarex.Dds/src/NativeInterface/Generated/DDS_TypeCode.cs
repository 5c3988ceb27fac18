using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;
namespace Renlarex.Dds.NativeInterface.Generated
{
    /// <summary>
    /// Native "handle" (pointer-like wrapper) for DDS_TypeCode.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_TypeCode : System.Runtime.InteropServices.SafeHandle
    {
        // Internal instance data
        private readonly Func<IntPtr, bool> deleteFunc;
        
        #region Native functions
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_TCKind kind(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_extensibility_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ExtensibilityKind extensibility_kind(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_data_representation_mask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int data_representation_mask(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_flat_data_language_binding", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_flat_data_language_binding(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_shmem_ref_transfer_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_shmem_ref_transfer_mode(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_equal", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equal(DDS_TypeCode self, DDS_TypeCode tc, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_equivalent", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equivalent(DDS_TypeCode self, DDS_TypeCode other, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_subset_of", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_subset_of(DDS_TypeCode self, DDS_TypeCode tc, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr name(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_annotations", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr annotations(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_annotations", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_annotations(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_default_annotation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr default_annotation(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_default_annotation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_default_annotation(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_min_annotation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr min_annotation(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_max_annotation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr max_annotation(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_default_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr default_value(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_min_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr min_value(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_max_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr max_value(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_default_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_default_value(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_min_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_min_value(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_max_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_max_value(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_resource", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_resource(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_root_resource", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_root_resource(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_resource_class", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr resource_class(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_resource_owner", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr resource_owner(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_observable_group", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_observable_group(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_observable_group_distribution_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ObservableDistributionKind observable_group_distribution_kind(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_observable", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_observable(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_observable_distribution_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ObservableDistributionKind member_observable_distribution_kind(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_non_serialized", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_non_serialized(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint member_count(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_name(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_find_member_by_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint find_member_by_name(DDS_TypeCode self, IntPtr name, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_type(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_label_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint member_label_count(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_label", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int member_label(DDS_TypeCode self, uint member_index, uint label_index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_ordinal", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int member_ordinal(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_find_member_by_label", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint find_member_by_label(DDS_TypeCode self, int label, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_member_flags", CallingConvention = CallingConvention.Cdecl)]
        internal static extern char get_member_flags(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_key(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_required", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_required(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_pointer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_pointer(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_bitfield", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_bitfield(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_bitfield_bits", CallingConvention = CallingConvention.Cdecl)]
        internal static extern short member_bitfield_bits(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_visibility", CallingConvention = CallingConvention.Cdecl)]
        internal static extern short member_visibility(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_discriminator_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr discriminator_type(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint length(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_array_dimension_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint array_dimension_count(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_array_dimension", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint array_dimension(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_element_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint element_count(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_content_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr content_type(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_alias_pointer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_alias_pointer(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_default_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int default_index(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_concrete_base_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr concrete_base_type(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_type_modifier", CallingConvention = CallingConvention.Cdecl)]
        internal static extern short type_modifier(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_find_member_by_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint find_member_by_id(DDS_TypeCode self, int id, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_representation_count", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint member_representation_count(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_representation_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int member_representation_id(DDS_TypeCode self, uint mIndex, uint rIndex, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int member_id(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_representation_pointer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_representation_pointer(DDS_TypeCode self, uint mIndex, uint rIndex, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_representation_bitfield", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_member_representation_bitfield(DDS_TypeCode self, uint mIndex, uint rIndex, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_representation_bitfield_bits", CallingConvention = CallingConvention.Cdecl)]
        internal static extern short member_representation_bitfield_bits(DDS_TypeCode self, uint mIndex, uint rIndex, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_member_representation_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr member_representation_type(DDS_TypeCode self, uint mIndex, uint rIndex, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_serialized_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_serialized_size(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_type_object_serialized_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_type_object_serialized_size(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_member_to_enum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_member_to_enum(DDS_TypeCode self, IntPtr name, int ordinal, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_member_to_union", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_member_to_union(DDS_TypeCode self, IntPtr name, int id, in DDS_LongSeq labels, DDS_TypeCode tc, DDS_Boolean is_pointer, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_member", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_member(DDS_TypeCode self, IntPtr name, int id, DDS_TypeCode tc, char member_flags, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_member_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_member_ex(DDS_TypeCode self, IntPtr name, int id, DDS_TypeCode tc, char member_flags, short visibility, DDS_Boolean is_pointer, short bits, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_representation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_representation(DDS_TypeCode self, IntPtr name, int new_id, DDS_TypeCode tc, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_add_representation_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint add_representation_ex(DDS_TypeCode self, IntPtr name, int new_id, DDS_TypeCode tc, DDS_Boolean is_pointer, short bits, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_print_IDL", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void print_IDL(DDS_TypeCode self, uint indent, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void print(DDS_TypeCode self, in DDS_TypeCodePrintFormatProperty format, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void to_string(DDS_TypeCode self, IntPtr str, IntPtr str_size, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_to_string_w_format", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void to_string_w_format(DDS_TypeCode self, IntPtr str, IntPtr str_size, in DDS_TypeCodePrintFormatProperty format, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_keyed", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_keyed(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_cdr_serialized_sample_max_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_cdr_serialized_sample_max_size(DDS_TypeCode self, short representation_id, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_cdr_serialized_sample_max_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint cdr_serialized_sample_max_size(DDS_TypeCode self, short representation_id, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_cdr_serialized_sample_min_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint cdr_serialized_sample_min_size(DDS_TypeCode self, short representation_id, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_cdr_serialized_sample_key_max_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint cdr_serialized_sample_key_max_size(DDS_TypeCode self, short representation_id, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_has_mutable_aggregation_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_mutable_aggregation_type(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_unbounded", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_unbounded(DDS_TypeCode self, DDS_Boolean keyOnly, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_cdr_to_parametrized_cdr", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void cdr_to_parametrized_cdr(IntPtr src, IntPtr dst, DDS_TypeCode tc, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_content_no_alias", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_content_no_alias(DDS_TypeCode type);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_member_extensibility_consistent", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool is_member_extensibility_consistent(DDS_TypeCode type);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_member_by_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_member_by_index(DDS_TypeCode self, uint index, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_has_optional_members", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_optional_members(DDS_TypeCode self, ref DDS_ExceptionCode_t ex);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_get_native_encapsulation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ushort get_native_encapsulation(DDS_TypeCode self, short representation_id);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_set_sample_access_infoI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_sample_access_infoI(DDS_TypeCode self, IntPtr accessInfo);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_set_type_pluginI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_type_pluginI(DDS_TypeCode self, IntPtr typePlugin);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_set_sequence_saiI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_sequence_saiI(DDS_TypeCode self);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_set_external_array_saiI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_external_array_saiI(DDS_TypeCode self, IntPtr accessInfo);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_set_is_copyableI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_is_copyableI(DDS_TypeCode self, DDS_Boolean copyable);
        [DllImport("nddsc", EntryPoint = "DDS_TypeCode_is_assignable_from", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_assignable_from(DDS_TypeCode self, DDS_TypeCode from, ref DDS_ExceptionCode_t ex);
        #endregion

        #region Public constructors
        public DDS_TypeCode(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }
        #endregion

        #region Internal pointer property
        internal IntPtr Ptr
        {
            get { return handle; }
        }
        #endregion

        #region SafeHandle overrides
        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            bool ret = this.deleteFunc(handle);
            handle = IntPtr.Zero;
            return ret;
        }
        #endregion
    }
}
