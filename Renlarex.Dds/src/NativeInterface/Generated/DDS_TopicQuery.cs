namespace Renlarex.Dds.NativeInterface.Generated {
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_TopicQuery : System.Runtime.InteropServices.SafeHandle {
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_TopicQuery_get_guid", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_guid(DDS_TopicQuery self, System.IntPtr guid);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_TopicQuery_get_selection", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_selection(DDS_TopicQuery self, ref DDS_TopicQuerySelection selection);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_TopicQuery_get_datareader", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_datareader(DDS_TopicQuery self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_TopicQuery_set_user_object", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void set_user_object(DDS_TopicQuery self, System.IntPtr user_object);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_TopicQuery_get_user_object", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_user_object(DDS_TopicQuery self);
        
        private readonly System.Func<System.IntPtr, bool> deleteFunc;

        public DDS_TopicQuery(System.IntPtr nativePtr, System.Func<System.IntPtr, bool> deleteFunc) : base(nativePtr, true) {
            this.deleteFunc = deleteFunc;
        }

        internal System.IntPtr Ptr {
            get {
                return handle;
            }
        }

        public override bool IsInvalid {
            get {
                return handle == System.IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle() {
            bool success = deleteFunc(handle);
            
            handle = System.IntPtr.Zero;
            
            return success;
        }
    }
}
