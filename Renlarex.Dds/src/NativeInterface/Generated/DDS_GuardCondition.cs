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
     * @ingroup DDSInfrastructureConditionModule
     * @nosubgrouping
     * @extension GuardCondition
    
     extensions
     @interface GuardCondition : Condition
     * @brief A specific Condition whose trigger_value is completely under the control of the application.
    
     * @see @ref DDS_GuardCondition_t
     */
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_GuardCondition : SafeHandle
    {
        [DllImport("nddsc", EntryPoint = "DDS_GuardCondition_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new();
        [DllImport("nddsc", EntryPoint = "DDS_GuardCondition_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete(IntPtr self);
        [DllImport("nddsc", EntryPoint = "DDS_GuardCondition_set_trigger_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_trigger_value(DDS_GuardCondition self, DDS_Boolean value);

        private readonly Func<IntPtr, bool> deleteFunc;

        public DDS_GuardCondition(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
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
