/*
 * Holds a native sample processor in a SafeHandle and declares the native calls that create it,
 * attach and detach readers with their handlers, look up a handler, list attached readers and
 * fetch its async wait set. @new returns a raw pointer, which is then handed to the constructor
 * together with a delete callback. Every instance call takes the wrapper, so the handle stays
 * alive while native code runs.
 */
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal class DDS_SampleProcessor : SafeHandle
    {
        private readonly Func<IntPtr, bool> deleteFunc;
        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_attach_reader", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t attach_reader(DDS_SampleProcessor self, DDS_DataReader reader, in DDS_SampleHandler handler);

        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_detach_reader", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t detach_reader(DDS_SampleProcessor self, DDS_DataReader reader);

        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_lookup_sample_handler", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t lookup_sample_handler(DDS_SampleProcessor self, ref DDS_SampleHandler handler_out, DDS_DataReader reader);

        /// <summary>
        /// The caller supplies the sequence by reference and native code fills it with the attached
        /// readers.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_get_datareaders", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareaders(DDS_SampleProcessor self, ref DDS_DataReaderSeq attached_readers);

        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_get_aws", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_aws(DDS_SampleProcessor self);

        /// <summary>
        /// Takes a raw IntPtr, so ReleaseHandle can call it while the wrapper is being released.
        /// Its return code must be turned into a bool before it can serve as deleteFunc.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete(IntPtr self);

        /// <summary>
        /// The @ prefix is needed because new is a C# keyword. A zero result gives a wrapper whose
        /// IsInvalid is true.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_SampleProcessor_new", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr @new(in DDS_AsyncWaitSetProperty_t aws_property);

        public DDS_SampleProcessor(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true) { this.deleteFunc = deleteFunc; }
        internal IntPtr Ptr => handle;
        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            // Whatever deleteFunc returns is reported to the runtime as release success or
            // failure.
            var returnValue = deleteFunc(handle);
            handle = IntPtr.Zero;
            return returnValue;
        }
    }
}
