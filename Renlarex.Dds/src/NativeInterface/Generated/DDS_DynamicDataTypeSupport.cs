using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Core.Utils;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.Generated
{
    /*
     * @ingroup DDSDynamicDataModule
     * @nosubgrouping
     * @extension DynamicDataTypeSupport
    
     extensions
     @interface DynamicDataTypeSupport : TypeSupport
     * @brief The facility for custom management of DynamicData types
    
     * @see @ref DDS_DynamicDataTypeSupport_t
     */
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_DynamicDataTypeSupport : SafeHandle
    {
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_get_registration_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_registration_data(DDS_DynamicDataTypeSupport self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(DDS_DynamicDataTypeSupport self, DDS_TypeCode type, in DDS_DynamicDataTypeProperty_t props);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new(DDS_TypeCode type, in DDS_DynamicDataTypeProperty_t props);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(DDS_DynamicDataTypeSupport self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void delete(IntPtr self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_register_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t register_type(DDS_DynamicDataTypeSupport self, DDS_DomainParticipant participant, IntPtr type_name);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_unregister_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unregister_type(DDS_DynamicDataTypeSupport self, DDS_DomainParticipant participant, IntPtr type_name);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_get_type_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_type_name(DDS_DynamicDataTypeSupport self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_get_data_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_data_type(DDS_DynamicDataTypeSupport self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_create_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_data(DDS_DynamicDataTypeSupport self);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_create_data_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_data_ex(DDS_DynamicDataTypeSupport self, DDS_Boolean allocatePointers);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_delete_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_data(DDS_DynamicDataTypeSupport self, IntPtr a_data);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_delete_data_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_data_ex(DDS_DynamicDataTypeSupport self, IntPtr a_data, DDS_Boolean deletePointers);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_print_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void print_data(DDS_DynamicDataTypeSupport self, DDS_DynamicData a_data);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_copy_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy_data(DDS_DynamicDataTypeSupport self, DDS_DynamicData dest, DDS_DynamicData source);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_initialize_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize_data(DDS_DynamicDataTypeSupport self, DDS_DynamicData a_data);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_initialize_data_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize_data_ex(DDS_DynamicDataTypeSupport self, DDS_DynamicData a_data, DDS_Boolean allocatePointers);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_finalize_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize_data(DDS_DynamicDataTypeSupport self, DDS_DynamicData a_data);
        [DllImport("nddsc", EntryPoint = "DDS_DynamicDataTypeSupport_finalize_data_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize_data_ex(DDS_DynamicDataTypeSupport self, DDS_DynamicData a_data, DDS_Boolean deletePointers);

        private readonly Func<IntPtr, bool> deleteFunc;

        public DDS_DynamicDataTypeSupport(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }

        internal IntPtr Ptr => this.handle;

        public override bool IsInvalid => this.handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            bool result = this.deleteFunc(this.handle);
            this.handle = IntPtr.Zero;
            return result;
        }
    }
}


#pragma warning restore
