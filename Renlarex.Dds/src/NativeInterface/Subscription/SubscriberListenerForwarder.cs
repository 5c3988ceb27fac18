/*
 * Builds a native subscriber listener that embeds the base reader listener forwarder's entries and
 * adds on_data_on_readers. NativeSubscriber holds one static instance and installs its
 * subscriberListener with set_listenerI. Each reader callback resolves the managed reader. If one
 * is found, the callback converts the native status to its managed type and raises the event on
 * the reader's Subscriber rather than on the reader itself. Every callback catches and logs
 * exceptions, so handler failures are not passed to the native caller.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.Subscription;
using Renlarex.NativeInterface;

namespace Renlarex.Dds.NativeInterface.Subscription {
    internal class SubscriberListenerForwarder : DataReaderListenerForwarder {
        internal DDS_SubscriberListener subscriberListener;
        private readonly DataOnReadersCallback dataOnReadersDelegate;

        internal SubscriberListenerForwarder() {
            // Takes the base class's readerListener as the DataReader part of the subscriber
            // listener.
            subscriberListener.as_datareaderlistener = readerListener;

            // These delegates are passed as function pointers; they are kept
            // referenced so they are not garbage collected.
            this.dataOnReadersDelegate = OnDataOnReadersCallback;
            subscriberListener.on_data_on_readers = Marshal.GetFunctionPointerForDelegate(dataOnReadersDelegate);
        }

        /// <summary>
        /// The first argument is ignored. The native subscriber pointer is mapped back to the
        /// managed Subscriber, which raises its data-on-readers event.
        /// </summary>
        private void OnDataOnReadersCallback(IntPtr p0, IntPtr nativeSubscriber) {
            try {
                GetSubscriber(nativeSubscriber).InvokeDataOnReaders();
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Maps a native subscriber pointer to its managed Subscriber through NativeEntity.
        /// </summary>
        private Subscriber GetSubscriber(IntPtr nativeSubscriber) {
            return NativeEntity.GetManagedEntity<Subscriber>(nativeSubscriber, false);
        }

        /// <summary>
        /// Marshalled with the cdecl convention; the parameter list must match the native
        /// on_data_on_readers signature.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DataOnReadersCallback(IntPtr p0,
            IntPtr nativeSubscriber);

        /// <summary>
        /// When GetReader returns null the event is dropped. Otherwise the native status is
        /// converted into a SubscriptionMatchedStatus before it is raised.
        /// </summary>
        private protected override void
        OnSubscriptionMatchedCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_SubscriptionMatchedStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new SubscriptionMatchedStatus(ref status);
                    reader.Subscriber.InvokeSubscriptionMatched(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Carries no status: data availability is raised on the reader's Subscriber with only the
        /// reader.
        /// </summary>
        private protected override void
        OnDataAvailableCallback(IntPtr _, IntPtr nativeReader) {
            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    reader.Subscriber.InvokeDataAvailable(reader);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Follows the same pattern as the other reader callbacks: the liveliness status is
        /// converted to its managed type and raised through the reader's Subscriber, or dropped
        /// when no reader is found.
        /// </summary>
        private protected override void
        OnLivelinessChangedCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_LivelinessChangedStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new LivelinessChangedStatus(ref status);
                    reader.Subscriber.InvokeLivelinessChanged(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// A missed deadline reported for a reader is forwarded to its Subscriber as a
        /// RequestedDeadlineMissedStatus.
        /// </summary>
        private protected override void
        OnRequestedDeadlineMissedCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_RequestedDeadlineMissedStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new RequestedDeadlineMissedStatus(ref status);
                    reader.Subscriber.InvokeRequestedDeadlineMissed(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// An incompatible QoS report is converted and raised on the reader's Subscriber, together
        /// with the reader.
        /// </summary>
        private protected override void
        OnRequestedIncompatibleQosCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_RequestedIncompatibleQosStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new RequestedIncompatibleQosStatus(ref status);
                    reader.Subscriber.InvokeRequestedIncompatibleQos(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Lost-sample counts reach the Subscriber as a managed SampleLostStatus.
        /// </summary>
        private protected override void
        OnSampleLostCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_SampleLostStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new SampleLostStatus(ref status);
                    reader.Subscriber.InvokeSampleLost(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Rejected-sample reports are converted to SampleRejectedStatus and raised through the
        /// reader's Subscriber.
        /// </summary>
        private protected override void
        OnSampleRejectedCallback(
            IntPtr _, IntPtr nativeReader,
            ref DDS_SampleRejectedStatus status) {

            try {
                var reader = GetReader(nativeReader);
                if (reader != null) {
                    var managedStatus = new SampleRejectedStatus(ref status);
                    reader.Subscriber.InvokeSampleRejected(reader, managedStatus);
                }
            } catch (System.Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }
    }
}
