using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    using ucdrInt64 = System.UInt64;
    using DDS_Boolean = Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_TypeCodeFactory
    {
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_get_instance", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_instance();
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_finalize_instance", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t finalize_instance();
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_clone_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr clone_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode tc, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_clone_tc_w_optimization_level", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr clone_tc_w_optimization_level(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode tc, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeOptimizationLevel optimization_level, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_delete_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void delete_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr tc, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_get_primitive_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_primitive_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TCKind tc_kind);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_struct_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_struct_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, in global::Renlarex.Dds.NativeInterface.Generated.DDS_StructMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_struct_tc_ex", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_struct_tc_ex(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_ExtensibilityKind extensibility_kind, in global::Renlarex.Dds.NativeInterface.Generated.DDS_StructMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_value_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_value_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, short type_modifier, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode concrete_base, in global::Renlarex.Dds.NativeInterface.Generated.DDS_ValueMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_value_tc_ex", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_value_tc_ex(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_ExtensibilityKind extensibility_kind, short type_modifier, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode concrete_base, in global::Renlarex.Dds.NativeInterface.Generated.DDS_ValueMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_union_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_union_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode discriminator_type, int default_index, in global::Renlarex.Dds.NativeInterface.Generated.DDS_UnionMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_union_tc_ex", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_union_tc_ex(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_ExtensibilityKind extensibility_kind, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode discriminator_type, int default_index, in global::Renlarex.Dds.NativeInterface.Generated.DDS_UnionMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_enum_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_enum_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, in global::Renlarex.Dds.NativeInterface.Generated.DDS_EnumMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_enum_tc_ex", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_enum_tc_ex(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_ExtensibilityKind extensibility_kind, in global::Renlarex.Dds.NativeInterface.Generated.DDS_EnumMemberSeq members, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_alias_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_alias_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode original_type, DDS_Boolean is_pointer, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_string_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_string_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, uint bound, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_wstring_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_wstring_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, uint bound, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_sequence_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_sequence_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, uint bound, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode element_type, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_array_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_array_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_UnsignedLongSeq dimensions, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode element_type, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_sparse_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_sparse_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr name, short type_modifier, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode concrete_base, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_raw_bytes_tc", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_raw_bytes_tc(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, uint bound, DDS_Boolean is_keyed, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_create_tc_from_xml_file", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr create_tc_from_xml_file(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr file_name, global::System.IntPtr type_name, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_StringSeq include_paths, uint unbounded_string_max_length, uint unbounded_sequence_max_length, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_get_stateless_instance", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr get_stateless_instance();
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_delete_builtin_tcI", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void delete_builtin_tcI(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr tc, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ExceptionCode_t ex);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_assert_tc_in_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr assert_tc_in_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, ref DDS_Boolean already_exists_out, char language_binding, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeOptimizationLevel optimization_level, global::System.IntPtr hash, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code, global::System.IntPtr create_fnc, global::System.IntPtr destroy_fnc);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_remove_tc_from_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void remove_tc_from_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeHandle type_code_handle);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_finalize_type_code_programs_from_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void finalize_type_code_programs_from_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_assert_programs_in_global_list_w_lock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr assert_programs_in_global_list_w_lock(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code, in global::Renlarex.Dds.NativeInterface.Generated.RTIXCdrInterpreterProgramsGenProperty property, int mask, DDS_Boolean is_factory_locked);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_assert_programs_in_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr assert_programs_in_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code, in global::Renlarex.Dds.NativeInterface.Generated.RTIXCdrInterpreterProgramsGenProperty property, int mask);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_assert_bound_programs_in_global_list_w_lock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr assert_bound_programs_in_global_list_w_lock(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code, global::System.IntPtr parent_programs, DDS_Boolean is_factory_locked);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_assert_bound_programs_in_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern global::System.IntPtr assert_bound_programs_in_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCode type_code, global::System.IntPtr parent_programs);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_expand_programs_in_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean expand_programs_in_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr programs, int mask);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_remove_programs_from_global_list_w_lock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void remove_programs_from_global_list_w_lock(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr programs, DDS_Boolean is_factory_locked);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_remove_programs_from_global_list", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void remove_programs_from_global_list(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self, global::System.IntPtr programs);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_lock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean @lock(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self);
		[DllImport("nddsc", EntryPoint="DDS_TypeCodeFactory_unlock", CallingConvention = CallingConvention.Cdecl)]
		internal static extern DDS_Boolean unlock(global::Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory self);

		internal System.IntPtr Ptr { get; set; }
        public static implicit operator System.IntPtr(DDS_TypeCodeFactory handle) => handle.Ptr;
        public static implicit operator DDS_TypeCodeFactory(System.IntPtr ptr) => new DDS_TypeCodeFactory { Ptr = ptr };

        internal void CheckResult()
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(Ptr);
        }
	}
}
