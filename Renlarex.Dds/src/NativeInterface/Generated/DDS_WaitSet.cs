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
     * @extension WaitSet
    
     extensions
     @interface WaitSet
    
     This class allows an application to wait until the trigger_value of one or more Conditions
     evaluates to TRUE, or else for a period of time (timeout) to elapse.
    
     @see @ref DDS_WaitSet_t
     */
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_WaitSet : SafeHandle
    {
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new();
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_new_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr new_ex(in DDS_WaitSetProperty_t prop);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete(IntPtr self);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_set_property", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_property(DDS_WaitSet self, in DDS_WaitSetProperty_t prop);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_get_property", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_property(DDS_WaitSet self, ref DDS_WaitSetProperty_t prop);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_wait", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t wait(DDS_WaitSet self, ref DDS_ConditionSeq active_conditions, in DDS_Duration_t timeout);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_attach_condition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t attach_condition(DDS_WaitSet self, DDS_Condition cond);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_detach_condition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t detach_condition(DDS_WaitSet self, DDS_Condition cond);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_get_conditions", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_conditions(DDS_WaitSet self, ref DDS_ConditionSeq attached_conditions);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(DDS_WaitSet self);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_waitI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t waitI(DDS_WaitSet self, ref DDS_ConditionSeq active_conditions, in DDS_Duration_t timeout);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_start_conditions_iteratorI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int start_conditions_iteratorI(DDS_WaitSet self, RENLAREXBool activeConditions);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_end_conditions_iteratorI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void end_conditions_iteratorI(DDS_WaitSet self);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_get_next_conditionI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_next_conditionI(DDS_WaitSet self, RENLAREXBool activeConditions);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_end_waitI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void end_waitI(DDS_WaitSet self);
        [DllImport("nddsc", EntryPoint = "DDS_WaitSet_sizeof", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int @sizeof();

        private readonly Func<IntPtr, bool> deleteFunc;

        public DDS_WaitSet(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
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
