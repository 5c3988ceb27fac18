/*
 * Bridges native data-writer listener callbacks to managed writers. The constructor binds one
 * managed delegate to each native event, stores each delegate in a readonly field, and writes each
 * delegate's function pointer into the writerListener table. When the native layer raises an
 * event, the matching handler looks up the managed AnyDataWriter registered for the native writer
 * pointer. It then wraps the native status in its managed type and calls the writer's Invoke
 * method for that event. Each handler is virtual, so a subclass can change how any single event is
 * forwarded.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.NativeInterface.Config;

namespace Renlarex.Dds.NativeInterface.Publication
{
    internal class DataWriterListenerForwarder
    {
        /// <summary>
        /// Table of native function pointers filled in by the constructor. It is internal, so other
        /// types in the assembly can read the finished table.
        /// </summary>
        internal DDS_DataWriterListener writerListener;
        /// <summary>
        /// These readonly fields keep every delegate reachable for as long as the forwarder lives.
        /// A pointer from Marshal.GetFunctionPointerForDelegate does not keep its delegate alive,
        /// so the garbage collector could otherwise reclaim a delegate and leave a dangling native
        /// pointer. The forwarder itself must therefore stay reachable while native code may still
        /// call these pointers.
        /// </summary>
        private protected readonly LivelinessLostCallback livelinessLostDelegate;
        private protected readonly OfferedIncompatibleQosCallback offeredIncompatibleQosDelegate;
        private protected readonly OfferedDeadlineMissedCallback offeredDeadlineMissedDelegate;
        private protected readonly PublicationMatchedCallback publicationMatchedDelegate;
        private protected readonly ReliableWriterCacheChangedCallback reliableWriterCacheDelegate;
        private protected readonly ReliableReaderActivityChangedCallback reliableReaderActivityChangedDelegate;
        private protected readonly ServiceRequestAcceptedCallback serviceRequestAcceptedDelegate;
        private protected readonly ApplicationAcknowledgementReceivedCallback ApplicationAcknowledgementReceivedDelegate;
        private protected readonly InstanceReplacedCallback instanceReplacedDelegate;
        private protected readonly SampleRemovedCallback sampleRemovedDelegate;

        internal DataWriterListenerForwarder()
        {
            // The delegates are created from virtual methods, so each one dispatches to the most
            // derived override. A subclass override is therefore what native code ends up calling.
            this.livelinessLostDelegate = OnLivelinessLostCallback;
            this.offeredIncompatibleQosDelegate = OnOfferedIncompatibleQosCallback;
            this.offeredDeadlineMissedDelegate = OnOfferedDeadlineMissedCallback;
            this.publicationMatchedDelegate = OnPublicationMatchedCallback;
            this.reliableReaderActivityChangedDelegate = OnReliableReaderActivityChangedCallback;
            this.reliableWriterCacheDelegate = OnReliableWriterCacheChangedCallback;
            this.serviceRequestAcceptedDelegate = OnServiceRequestAcceptedCallback;
            this.ApplicationAcknowledgementReceivedDelegate = OnApplicationAcknowledgementReceivedCallback;
            this.instanceReplacedDelegate = OnInstanceReplacedCallback;
            this.sampleRemovedDelegate = OnSampleRemovedCallback;

            // Pointers are taken only after every delegate field above is assigned, so each entry
            // refers to a delegate that a field is holding.
            this.writerListener.on_liveliness_lost =
                Marshal.GetFunctionPointerForDelegate(this.livelinessLostDelegate);
            this.writerListener.on_offered_incompatible_qos =
                Marshal.GetFunctionPointerForDelegate(this.offeredIncompatibleQosDelegate);
            this.writerListener.on_offered_deadline_missed =
                Marshal.GetFunctionPointerForDelegate(this.offeredDeadlineMissedDelegate);
            this.writerListener.on_publication_matched =
                Marshal.GetFunctionPointerForDelegate(this.publicationMatchedDelegate);
            this.writerListener.on_reliable_reader_activity_changed =
                Marshal.GetFunctionPointerForDelegate(this.reliableReaderActivityChangedDelegate);
            this.writerListener.on_reliable_writer_cache_changed =
                Marshal.GetFunctionPointerForDelegate(this.reliableWriterCacheDelegate);
            this.writerListener.on_service_request_accepted =
                Marshal.GetFunctionPointerForDelegate(this.serviceRequestAcceptedDelegate);
            this.writerListener.on_application_acknowledgment =
                Marshal.GetFunctionPointerForDelegate(this.ApplicationAcknowledgementReceivedDelegate);
            this.writerListener.on_instance_replaced =
                Marshal.GetFunctionPointerForDelegate(this.instanceReplacedDelegate);
            this.writerListener.on_sample_removed =
                Marshal.GetFunctionPointerForDelegate(this.sampleRemovedDelegate);
        }

        /// <summary>
        /// Cdecl must match the calling convention the native layer uses for listener callbacks. A
        /// mismatch corrupts the stack on each call. Every signature takes the listener data
        /// pointer, the native writer pointer, and a by-ref argument that arrives as a pointer to
        /// native memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void LivelinessLostCallback(
            IntPtr listenerData,
            IntPtr nativeWriter,
            ref DDS_LivelinessLostStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void OfferedIncompatibleQosCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedIncompatibleQosStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void OfferedDeadlineMissedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedDeadlineMissedStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void PublicationMatchedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_PublicationMatchedStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void ReliableReaderActivityChangedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ReliableReaderActivityChangedStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void ReliableWriterCacheChangedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ReliableWriterCacheChangedStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void ServiceRequestAcceptedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ServiceRequestAcceptedStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void ApplicationAcknowledgementReceivedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_AcknowledgmentInfo info);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void InstanceReplacedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_InstanceHandle_t instance);

        /// <summary>
        /// The ref parameter for sample removal is a native cookie, not a status, despite its name.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SampleRemovedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_Cookie_t status);

        /// <summary>
        /// Each handler follows the same steps: resolve the managed writer, copy the native struct
        /// into a managed wrapper during the call, and raise the writer's matching event.
        /// </summary>
        private protected virtual void OnLivelinessLostCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_LivelinessLostStatus status)
        {
            // The handler catches every exception and logs it. Letting an exception unwind through
            // the native caller of a callback is not supported and can terminate the process. If
            // the writer lookup yields null, the resulting NullReferenceException is caught and
            // logged the same way.
            try {
                GetWriter(nativeWriter).InvokeLivelinessLost(new LivelinessLostStatus(ref status));
            }
            catch (Exception ex) {
                // After logging, the handler returns normally, so the native layer continues as if
                // the event had been handled.
                Log.Error(ex, "An exception was thrown");
            }
        }

        private protected virtual void OnOfferedIncompatibleQosCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedIncompatibleQosStatus status)
        {
            try {
                // The status wrapper is built from the ref argument before the writer's event
                // runs, so managed listeners see a managed copy of the native status.
                GetWriter(nativeWriter).InvokeOfferedIncompatibleQos(new OfferedIncompatibleQosStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        private protected virtual void OnOfferedDeadlineMissedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedDeadlineMissedStatus status)
        {
            try {
                GetWriter(nativeWriter).InvokeOfferedDeadlineMissed(new OfferedDeadlineMissedStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        private protected virtual void OnPublicationMatchedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_PublicationMatchedStatus status)
        {
            try {
                // Publication-matched events go through the same lookup, wrap, and invoke path as
                // the other status handlers.
                GetWriter(nativeWriter).InvokePublicationMatched(new PublicationMatchedStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        /// <summary>
        /// Here and in the handlers below, the first parameter is named with a discard, and only
        /// the native writer pointer is used for dispatch.
        /// </summary>
        private protected virtual void OnReliableReaderActivityChangedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_ReliableReaderActivityChangedStatus status)
        {
            try {
                GetWriter(nativeWriter).InvokeReliableReaderActivityChanged(new ReliableReaderActivityChangedStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        private protected virtual void OnReliableWriterCacheChangedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_ReliableWriterCacheChangedStatus status)
        {
            try {
                // Reliable-writer cache changes are wrapped as ReliableWriterCacheChangedStatus
                // and raised on the resolved writer.
                GetWriter(nativeWriter).InvokeReliableWriterCacheChanged(new ReliableWriterCacheChangedStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        private protected virtual void OnServiceRequestAcceptedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_ServiceRequestAcceptedStatus status)
        {
            try {
                GetWriter(nativeWriter).InvokeServiceRequestAccepted(new ServiceRequestAcceptedStatus(ref status));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        /// <summary>
        /// Acknowledgment callbacks deliver an info struct instead of a status struct. It is copied
        /// into an AcknowledgmentInfo before InvokeApplicationAcknowledgementReceived runs.
        /// </summary>
        private protected virtual void OnApplicationAcknowledgementReceivedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_AcknowledgmentInfo info)
        {
            try {
                GetWriter(nativeWriter).InvokeApplicationAcknowledgementReceived(new AcknowledgmentInfo(ref info));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        /// <summary>
        /// The replaced instance arrives as a native handle, which is wrapped in an InstanceHandle
        /// for the managed event.
        /// </summary>
        private protected virtual void OnInstanceReplacedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_InstanceHandle_t handle)
        {
            try {
                GetWriter(nativeWriter).InvokeInstanceReplaced(new InstanceHandle(ref handle));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        /// <summary>
        /// The removed sample is identified by a native cookie, which is wrapped in a Cookie before
        /// InvokeSampleRemoved is called.
        /// </summary>
        private protected virtual void OnSampleRemovedCallback(IntPtr _, IntPtr nativeWriter, ref DDS_Cookie_t cookie)
        {
            try {
                GetWriter(nativeWriter).InvokeSampleRemoved(new Cookie(ref cookie));
            }
            catch (Exception ex) {
                Log.Error(ex, "An exception was thrown");
            }
        }

        /// <summary>
        /// Maps a native writer pointer to its managed AnyDataWriter through NativeEntity's
        /// registry. Every handler in the class depends on this lookup.
        /// </summary>
        private protected AnyDataWriter GetWriter(IntPtr nativeWriter)
        {
            // The lookup is typed to AnyDataWriter, so every handler calls the writer's Invoke
            // methods through that type.
            return NativeEntity.GetManagedEntity<AnyDataWriter>(nativeWriter, false);
        }
    }
}
