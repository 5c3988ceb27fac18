/*
 * Routes native data reader status callbacks to managed readers. The constructor binds seven
 * handler methods to delegates, keeps each delegate in a readonly field, and writes its native
 * function pointer into the matching slot of readerListener, which native code calls. Each handler
 * looks up the managed AnyDataReader registered for the native reader pointer. Where a status
 * struct is passed, it wraps it in the matching managed status type, then invokes the reader's
 * matching Invoke method. Exceptions from that chain are logged and swallowed, so no callback
 * returns to native code by throwing.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.NativeInterface.Config;

#nullable enable

namespace Renlarex.Dds.NativeInterface.Subscription
{
    internal class DataReaderListenerForwarder
    {
        /// <summary>
        /// Native listener struct whose callback slots the constructor fills with function
        /// pointers. Slots the constructor does not assign keep their default value.
        /// </summary>
        internal DDS_DataReaderListener readerListener;

        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly SubscriptionMatchedCallback subscriptionMatchedDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly DataAvailableCallback dataAvailableDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly LivelinessChangedCallback livelinessChangedDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly RequestedDeadlineMissedCallback requestedDeadlineMissedDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly RequestedIncompatibleQosCallback requestedIncompatibleQosDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly SampleLostCallback sampleLostDelegate;
        //! \brief Cached delegate to prevent GC to collect unmanaged-to-managed callbacks
        private protected readonly SampleRejectedCallback sampleRejectedDelegate;

        #region RENLAREX

        /// <summary>
        /// The function pointer alone does not keep a delegate reachable, so each delegate is
        /// stored in a field before its pointer is taken. Because the handlers are virtual, the
        /// method-group conversions bind with virtual dispatch, and a derived class's overrides are
        /// what native code reaches.
        /// </summary>
        internal DataReaderListenerForwarder()
        {
            subscriptionMatchedDelegate = OnSubscriptionMatchedCallback;
            dataAvailableDelegate = OnDataAvailableCallback;
            livelinessChangedDelegate = OnLivelinessChangedCallback;
            requestedDeadlineMissedDelegate = OnRequestedDeadlineMissedCallback;
            requestedIncompatibleQosDelegate = OnRequestedIncompatibleQosCallback;
            sampleLostDelegate = OnSampleLostCallback;
            sampleRejectedDelegate = OnSampleRejectedCallback;
            readerListener.on_subscription_matched = Marshal.GetFunctionPointerForDelegate(subscriptionMatchedDelegate);
            readerListener.on_data_available = Marshal.GetFunctionPointerForDelegate(dataAvailableDelegate);
            readerListener.on_liveliness_changed = Marshal.GetFunctionPointerForDelegate(livelinessChangedDelegate);
            readerListener.on_requested_deadline_missed = Marshal.GetFunctionPointerForDelegate(requestedDeadlineMissedDelegate);
            readerListener.on_requested_incompatible_qos = Marshal.GetFunctionPointerForDelegate(requestedIncompatibleQosDelegate);
            readerListener.on_sample_lost = Marshal.GetFunctionPointerForDelegate(sampleLostDelegate);
            readerListener.on_sample_rejected = Marshal.GetFunctionPointerForDelegate(sampleRejectedDelegate);
        }

        /// <summary>
        /// Declared Cdecl so the marshalled pointer follows the C calling convention. The status
        /// arrives by reference as a pointer to a native struct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SubscriptionMatchedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SubscriptionMatchedStatus status);

        /// <summary>
        /// Unlike the other callbacks, this one carries no status struct, only the listener data
        /// pointer and the reader.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void DataAvailableCallback(IntPtr listenerData, IntPtr nativeReader);


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void LivelinessChangedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_LivelinessChangedStatus status);


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void RequestedDeadlineMissedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_RequestedDeadlineMissedStatus status);


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void RequestedIncompatibleQosCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_RequestedIncompatibleQosStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SampleLostCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SampleLostStatus status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SampleRejectedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SampleRejectedStatus status);

        /// <summary>
        /// Builds a managed SubscriptionMatchedStatus from the ref parameter before dispatch, so
        /// the reader's handlers receive the managed type rather than a ref that is only valid
        /// during this call.
        /// </summary>
        private protected virtual void OnSubscriptionMatchedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SubscriptionMatchedStatus status)
        {
            // The catch covers both the reader lookup and the reader's own handlers. An exception
            // escaping an unmanaged-to-managed callback would unwind into native frames, so it is
            // logged here instead.
            try
            {
                GetReader(nativeReader).InvokeSubscriptionMatched(new SubscriptionMatchedStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnDataAvailableCallback(IntPtr listenerData, IntPtr nativeReader)
        {
            try
            {
                // No status is passed along; the call only signals the reader.
                GetReader(nativeReader).InvokeDataAvailable();
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnLivelinessChangedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_LivelinessChangedStatus status)
        {
            try
            {
                GetReader(nativeReader).InvokeLivelinessChanged(new LivelinessChangedStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnRequestedDeadlineMissedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_RequestedDeadlineMissedStatus status)
        {
            try
            {
                GetReader(nativeReader).InvokeRequestedDeadlineMissed(new RequestedDeadlineMissedStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnRequestedIncompatibleQosCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_RequestedIncompatibleQosStatus status)
        {
            try
            {
                GetReader(nativeReader).InvokeRequestedIncompatibleQos(new RequestedIncompatibleQosStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnSampleLostCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SampleLostStatus status)
        {
            try
            {
                GetReader(nativeReader).InvokeSampleLost(new SampleLostStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        private protected virtual void OnSampleRejectedCallback(
            IntPtr unused, IntPtr nativeReader, ref DDS_SampleRejectedStatus status)
        {
            try
            {
                GetReader(nativeReader).InvokeSampleRejected(new SampleRejectedStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Resolves the managed reader registered for the native pointer through NativeEntity's
        /// shared lookup. The result is used without a null check, so a lookup that yields null or
        /// throws ends in the calling handler's catch block.
        /// </summary>
        private protected Renlarex.Dds.Subscription.AnyDataReader GetReader(IntPtr nativeReader)
        {
            return NativeEntity.GetManagedEntity<Renlarex.Dds.Subscription.AnyDataReader>(nativeReader, false);
        }

        #endregion
    }
}
