namespace Renlarex.Dds.NativeInterface.Generated {
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_Subscriber : System.Runtime.InteropServices.SafeHandle {
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_default_datareader_qos", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_default_datareader_qos(DDS_Subscriber self, ref DDS_DataReaderQos qos);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_default_datareader_qos_w_topic_name", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_default_datareader_qos_w_topic_name(DDS_Subscriber self, ref DDS_DataReaderQos qos, System.IntPtr topic_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_default_datareader_qos", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_default_datareader_qos(DDS_Subscriber self, in DDS_DataReaderQos qos);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_default_datareader_qos_with_profile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_default_datareader_qos_with_profile(DDS_Subscriber self, System.IntPtr library_name, System.IntPtr profile_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareader", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr create_datareader(DDS_Subscriber self, DDS_TopicDescription topic, in DDS_DataReaderQos qos, in DDS_DataReaderListener listener, uint mask);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareader_with_profile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr create_datareader_with_profile(DDS_Subscriber self, DDS_TopicDescription topic, System.IntPtr library_name, System.IntPtr profile_name, in DDS_DataReaderListener listener, uint mask);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareaders_from_config", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t create_datareaders_from_config(DDS_Subscriber self, ref DDS_DataReaderSeq readers, System.IntPtr configuration_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_delete_datareader", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_datareader(DDS_Subscriber self, System.IntPtr a_datareader);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_delete_contained_entities", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_contained_entities(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_lookup_datareader", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr lookup_datareader(DDS_Subscriber self, System.IntPtr topic_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_begin_access", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t begin_access(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_end_access", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t end_access(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_datareaders", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareaders(DDS_Subscriber self, ref DDS_DataReaderSeq readers, uint sample_states, uint view_states, uint instance_states);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_all_datareaders", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_all_datareaders(DDS_Subscriber self, ref DDS_DataReaderSeq readers);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_notify_datareaders", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t notify_datareaders(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_participant", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_participant(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_copy_from_topic_qos", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy_from_topic_qos(DDS_Subscriber self, ref DDS_DataReaderQos datareader_qos, in DDS_TopicQos topic_qos);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_qos", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_qos(DDS_Subscriber self, in DDS_SubscriberQos qos);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_qos_with_profile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_qos_with_profile(DDS_Subscriber self, System.IntPtr library_name, System.IntPtr profile_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_qos", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_qos(DDS_Subscriber self, ref DDS_SubscriberQos qos);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_default_profile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_default_profile(DDS_Subscriber self, System.IntPtr library_name, System.IntPtr profile_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_default_profile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_default_profile(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_default_profile_library", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_default_profile_library(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_default_library", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_default_library(DDS_Subscriber self, System.IntPtr library_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_default_library", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_default_library(DDS_Subscriber self);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_listener", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_listener(DDS_Subscriber self, in DDS_SubscriberListener l, uint mask);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_listenerX", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_listenerX(DDS_Subscriber self, ref DDS_SubscriberListener listener);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_get_builtin_topic_key", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_builtin_topic_key(DDS_Subscriber self, System.IntPtr key);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_call_listenerT", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t call_listenerT(DDS_Subscriber self, uint mask);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_lookup_datareader_by_builtin_topic_key", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr lookup_datareader_by_builtin_topic_key(DDS_Subscriber self, System.IntPtr key);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_lookup_datareader_by_name", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr lookup_datareader_by_name(DDS_Subscriber self, System.IntPtr datareader_name);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareader_disabledI", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr create_datareader_disabledI(DDS_Subscriber self, ref Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean need_enable, DDS_TopicDescription topic, in DDS_DataReaderQos qos, in DDS_DataReaderListener listener, uint mask);
        
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Subscriber_set_listenerI", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_listenerI(DDS_Subscriber self, in DDS_SubscriberListener l, uint mask, Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool logWarnEnable);
        
        private readonly System.Func<System.IntPtr, bool> deleteFunc;

        public DDS_Subscriber(System.IntPtr nativePtr, System.Func<System.IntPtr, bool> deleteFunc) : base(nativePtr, true) {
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
