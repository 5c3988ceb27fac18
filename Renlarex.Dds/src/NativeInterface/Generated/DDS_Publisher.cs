/*
 * Declares native entry points for DDS publisher operations and wraps the native publisher pointer
 * in a SafeHandle. Every import takes the wrapper as its first argument. For the length of each
 * call, the marshaller holds a reference on the handle and passes the raw pointer, so a concurrent
 * Dispose cannot release the publisher mid-call. Disposing or finalizing the wrapper calls the
 * delete delegate supplied at construction, once, unless the pointer is zero. Results come back as
 * DDS_ReturnCode_t values or as raw IntPtr values, which this class does not wrap or free.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal class DDS_Publisher : SafeHandle
    {
        /// <summary>
        /// The qos struct is passed by ref, so the native side writes the defaults into the
        /// caller's struct in place; the caller's struct must be in a state the native code accepts
        /// before the call.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_default_datawriter_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_default_datawriter_qos(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos qos);
        
        /// <summary>
        /// The topic name is a raw IntPtr, so the caller must marshal the string into native
        /// memory, keep it alive for the call and free it afterwards.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_default_datawriter_qos_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_default_datawriter_qos_w_topic_name(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos qos, IntPtr topic_name);
        
        /// <summary>
        /// Marked in, so the struct goes by read-only reference: the native side reads it without
        /// copying it back, and the caller's value is not changed by this call.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_default_datawriter_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_default_datawriter_qos(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos qos);
        
        /// <summary>
        /// Both names are raw native string pointers that the caller builds and frees, as with
        /// every IntPtr name parameter in this class.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_default_datawriter_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_default_datawriter_qos_with_profile(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr library_name, IntPtr profile_name);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_default_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_default_profile(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr library_name, IntPtr profile_name);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_default_library", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_default_library(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr library_name);
        
        /// <summary>
        /// The listener is passed by read-only reference and mask is a bit set of status kinds. The
        /// new writer comes back as a bare IntPtr with no SafeHandle around it, so nothing here
        /// deletes it; later it must be handed back through delete_datawriter.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datawriter(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, global::Renlarex.Dds.NativeInterface.Generated.DDS_Topic topic, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos qos, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterListener listener, uint mask);
        
        /// <summary>
        /// Same shape as create_datawriter, except that QoS comes from the named library and
        /// profile instead of a struct.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriter_with_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datawriter_with_profile(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, global::Renlarex.Dds.NativeInterface.Generated.DDS_Topic topic, IntPtr library_name, IntPtr profile_name, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterListener listener, uint mask);
        
        /// <summary>
        /// The writers sequence is passed by ref so the native side can fill it with the writers it
        /// created; the caller owns the sequence struct.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriters_from_config", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t create_datawriters_from_config(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterSeq writers, IntPtr configuration_name);
        
        /// <summary>
        /// Takes the writer as a raw IntPtr, such as one returned by create_datawriter or a lookup,
        /// not as a handle type.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_delete_datawriter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t delete_datawriter(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr a_datawriter);
        
        /// <summary>
        /// Returns a raw pointer; the caller has to test it against IntPtr.Zero before use.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_lookup_datawriter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr lookup_datawriter(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr topic_name);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_suspend_publications", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t suspend_publications(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_resume_publications", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t resume_publications(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        /// <summary>
        /// begin_coherent_changes and end_coherent_changes are separate calls, so callers must pair
        /// them on the same publisher.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_begin_coherent_changes", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t begin_coherent_changes(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_end_coherent_changes", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t end_coherent_changes(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        /// <summary>
        /// Fills the caller's sequence in place, the same pattern as
        /// create_datawriters_from_config.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_all_datawriters", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_all_datawriters(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterSeq writers);
        
        /// <summary>
        /// The participant comes back as a plain IntPtr rather than a handle, so dropping it does
        /// not delete anything.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_participant", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_participant(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_delete_contained_entities", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t delete_contained_entities(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        /// <summary>
        /// The writer QoS is read and written through ref, while the topic QoS is only read through
        /// in.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_copy_from_topic_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t copy_from_topic_qos(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos a_datawriter_qos, in global::Renlarex.Dds.NativeInterface.Generated.DDS_TopicQos a_topic_qos);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_qos(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherQos qos);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_qos_with_profile(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr library_name, IntPtr profile_name);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_qos(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherQos qos);
        
        /// <summary>
        /// These three getters return native string pointers; the caller must convert them, for
        /// example with Marshal.PtrToStringAnsi, and this class does not free them.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_default_library", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_default_library(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_default_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_default_profile(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_default_profile_library", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_default_profile_library(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self);
        
        /// <summary>
        /// The listener struct is passed by read-only reference, together with a bit mask of the
        /// statuses it should receive.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_listener", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_listener(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherListener l, uint mask);
        
        /// <summary>
        /// Writes the current listener into the caller's struct through ref.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_listenerX", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_listenerX(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherListener listener);
        
        /// <summary>
        /// key is a raw pointer to caller-provided memory that the native side writes into.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_get_builtin_topic_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t get_builtin_topic_key(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr key);

        /// <summary>
        /// max_wait is passed by read-only reference, so the Duration struct is not copied back.
        /// The call returns a code, which may report that the wait ran out.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_wait_for_acknowledgments", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t wait_for_acknowledgments(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t max_wait);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_wait_for_asynchronous_publishing", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t wait_for_asynchronous_publishing(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t max_wait);
        
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_lookup_datawriter_by_builtin_topic_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr lookup_datawriter_by_builtin_topic_key(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr key);

        [DllImport("nddsc", EntryPoint = "DDS_Publisher_lookup_datawriter_by_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr lookup_datawriter_by_name(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, IntPtr datawriter_name);

        /// <summary>
        /// need_enable is passed by ref so the native side can set it; the caller reads it after
        /// the call to decide whether the returned writer still has to be enabled.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriter_disabledI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datawriter_disabledI(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, ref global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean need_enable, global::Renlarex.Dds.NativeInterface.Generated.DDS_Topic topic, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterQos qos, in global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterListener listener, uint mask);

        /// <summary>
        /// Same parameters as set_listener plus a RENLAREXBool flag, passed by value.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_set_listenerI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t set_listenerI(global::Renlarex.Dds.NativeInterface.Generated.DDS_Publisher self, in global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherListener l, uint mask, global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool logWarnEnable);

        /// <summary>
        /// Supplied by the creator and invoked exactly once, from ReleaseHandle, with the native
        /// pointer; its bool result becomes the release result.
        /// </summary>
        private readonly Func<IntPtr, bool> deleteFunc;

        /// <summary>
        /// ownsHandle is true, so the runtime calls ReleaseHandle on Dispose or finalization
        /// whenever the handle is not invalid. A zero nativePtr gives a wrapper that never calls
        /// deleteFunc.
        /// </summary>
        public DDS_Publisher(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }
        
        /// <summary>
        /// Reads the raw field without taking a reference, so the value is only meaningful while
        /// the wrapper has not been released.
        /// </summary>
        internal IntPtr Ptr => handle;

        /// <summary>
        /// Zero is the only invalid value. After ReleaseHandle zeroes the field, IsInvalid reports
        /// true and the runtime does not release the handle again.
        /// </summary>
        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <summary>
        /// Runs at most once per handle, under the SafeHandle reference count, after every
        /// in-flight native call that holds a reference has returned.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            // Delegates the actual native deletion to the creator's function. For example, with
            // handle 0x1000 the delegate receives 0x1000, and a true result reports a successful
            // release.
            var result = deleteFunc(handle);
            // Clears the field so that Ptr and IsInvalid reflect that the native object is gone,
            // even when deleteFunc returned false.
            handle = IntPtr.Zero;
            // A false result tells the runtime that the release failed; the handle has already
            // been cleared either way.
            return result;
        }
    }
}
