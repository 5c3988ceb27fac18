/*
 * Wraps a native read condition pointer in a SafeHandle, so disposal or finalization frees it
 * through a delete callback supplied by the creator. The P/Invoke getters take the wrapper itself,
 * so the marshaler keeps the handle alive for the length of each call.
 */
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal class DDS_ReadCondition : SafeHandle
    {
        /// <summary>
        /// Chooses how the native object is freed; its bool result becomes the result of
        /// ReleaseHandle.
        /// </summary>
        private readonly Func<IntPtr, bool> deleteFunc;
        [DllImport("nddsc", EntryPoint = "DDS_ReadCondition_get_sample_state_mask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_sample_state_mask(DDS_ReadCondition self);

        [DllImport("nddsc", EntryPoint = "DDS_ReadCondition_get_view_state_mask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_view_state_mask(DDS_ReadCondition self);

        [DllImport("nddsc", EntryPoint = "DDS_ReadCondition_get_instance_state_mask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_instance_state_mask(DDS_ReadCondition self);

        [DllImport("nddsc", EntryPoint = "DDS_ReadCondition_get_stream_kind_mask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_stream_kind_mask(DDS_ReadCondition self);

        /// <summary>
        /// Returns a raw pointer rather than a wrapper, so this class never releases the reader it
        /// points to.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_ReadCondition_get_datareader", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_datareader(DDS_ReadCondition self);

        /// <summary>
        /// Passing true for ownsHandle means Dispose or finalization runs ReleaseHandle.
        /// </summary>
        public DDS_ReadCondition(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true) { this.deleteFunc = deleteFunc; }
        internal IntPtr Ptr => handle;
        /// <summary>
        /// A zero pointer counts as invalid, so the runtime skips ReleaseHandle for it.
        /// </summary>
        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            var returnValue = deleteFunc(handle);
            // Zeroing the field after deletion makes Ptr read zero instead of a freed address.
            handle = IntPtr.Zero;
            return returnValue;
        }
    }
}
