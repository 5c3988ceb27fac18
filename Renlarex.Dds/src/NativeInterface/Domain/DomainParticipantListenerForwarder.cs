/*
 * Builds a native participant listener whose callback slots point at managed methods, so that
 * status events the native DDS layer raises for a participant and its topics, writers, subscribers
 * and readers reach the managed DomainParticipant. The constructor wraps each handler in a
 * delegate, keeps the delegate in a readonly field, and writes its function pointer into the
 * matching slot of participantListener, which callers hand to native code. When native code fires
 * a slot, the handler maps the native entity pointer to its managed object through
 * NativeEntity.GetManagedEntity, wraps the native status in its managed type, and calls the
 * matching Invoke method on the owning participant. Each handler catches and logs any exception,
 * so none reaches the native caller. The pointers stay callable only while this object, and with
 * it the stored delegates, remains reachable.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.NativeInterface;

using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.NativeInterface.Domain
{
#pragma warning disable IDE0060 // Remove unused parameter
    /// <summary>
    /// Keeps no mutable state besides the listener struct and the delegate fields, all set once in
    /// the constructor. The handlers only read those fields and call into other objects, so they
    /// share no data with each other here.
    /// </summary>
    class DomainParticipantListenerForwarder
    {
        /// <summary>
        /// Each slot the constructor assigns holds a pointer from
        /// Marshal.GetFunctionPointerForDelegate. The constructor writes the nested members of this
        /// field in place, so the value to pass to native code is this field after construction
        /// finishes.
        /// </summary>
        internal DDS_DomainParticipantListener participantListener;

        /// <summary>
        /// These fields keep the delegates alive. Marshal.GetFunctionPointerForDelegate does not
        /// root its delegate, so if a delegate were only a local variable, the garbage collector
        /// could reclaim it and native code would later call a pointer to freed code.
        /// </summary>
        private readonly InvalidLocalIdentityAdvanceNoticeCallback
            InvalidLocalIdentityAdvanceNoticeDelegate;
        private readonly InconsistentTopicCallback inconsistentTopicDelegate;
        private readonly LivelinessLostCallback livelinessLostDelegate;
        private readonly OfferedIncompatibleQosCallback offeredIncompatibleQosDelegate;
        private readonly OfferedDeadlineMissedCallback offeredDeadlineMissedDelegate;
        private readonly PublicationMatchedCallback publicationMatchedDelegate;
        private readonly ReliableWriterCacheChangedCallback reliableWriterCacheDelegate;
        private readonly ReliableReaderActivityChangedCallback reliableReaderActivityChangedDelegate;
        private readonly ServiceRequestAcceptedCallback serviceRequestAcceptedDelegate;
        private readonly ApplicationAcknowledgementReceivedCallback ApplicationAcknowledgementReceivedDelegate;
        private readonly InstanceReplacedCallback instanceReplacedDelegate;
        private readonly SampleRemovedCallback sampleRemovedDelegate;
        /// <summary>
        /// Subscriber-level rather than reader-level: its handler receives a subscriber pointer and
        /// passes no status.
        /// </summary>
        private readonly DataOnReadersCallback dataOnReadersDelegate;
        private readonly SubscriptionMatchedCallback subscriptionMatchedDelegate;
        private readonly DataAvailableCallback dataAvailableDelegate;
        private readonly LivelinessChangedCallback livelinessChangedDelegate;
        private readonly RequestedDeadlineMissedCallback requestedDeadlineMissedDelegate;
        private readonly RequestedIncompatibleQosCallback requestedIncompatibleQosDelegate;
        private readonly SampleLostCallback sampleLostDelegate;
        private readonly SampleRejectedCallback sampleRejectedDelegate;

        /// <summary>
        /// Each delegate field is assigned before its pointer is taken, because
        /// Marshal.GetFunctionPointerForDelegate throws ArgumentNullException for a null delegate.
        /// The writer and reader groups below therefore create all the delegates of a group first,
        /// and only then fill that group's slots.
        /// </summary>
        internal DomainParticipantListenerForwarder()
        {

            InvalidLocalIdentityAdvanceNoticeDelegate =
                OnInvalidLocalIdentityAdvanceNoticeCallback;
            // The participant-level slot sits at the top level of the struct. The other slots live
            // in the nested topic, publisher/datawriter and subscriber/datareader listener
            // members.
            participantListener.on_invalid_local_identity_status_advance_notice =
                Marshal.GetFunctionPointerForDelegate(
                    InvalidLocalIdentityAdvanceNoticeDelegate);
            inconsistentTopicDelegate =
                OnInconsistentTopicCallback;
            // Topic events are wired through the as_topiclistener member of the struct.
            participantListener.as_topiclistener.on_inconsistent_topic =
                Marshal.GetFunctionPointerForDelegate(
                    inconsistentTopicDelegate);
            // All ten writer-side delegates are created here, before any writer slot is filled, so
            // none of the pointer calls below sees a null field.
            livelinessLostDelegate =
                OnLivelinessLostCallback;
            offeredIncompatibleQosDelegate =
                OnOfferedIncompatibleQosCallback;
            offeredDeadlineMissedDelegate =
                OnOfferedDeadlineMissedCallback;
            publicationMatchedDelegate =
                OnPublicationMatchedCallback;
            reliableReaderActivityChangedDelegate =
                OnReliableReaderActivityChangedCallback;
            reliableWriterCacheDelegate = OnReliableWriterCacheChangedCallback;
            serviceRequestAcceptedDelegate =
                OnServiceRequestAcceptedCallback;
            ApplicationAcknowledgementReceivedDelegate =
                OnApplicationAcknowledgementReceivedCallback;
            instanceReplacedDelegate =
                OnInstanceReplacedCallback;
            sampleRemovedDelegate = OnSampleRemovedCallback;

            // Writer slots sit two levels down, in as_publisherlistener.as_datawriterlistener.
            // Each one receives the pointer of the delegate created above for the same event.
            participantListener.as_publisherlistener.as_datawriterlistener.on_liveliness_lost =
                Marshal.GetFunctionPointerForDelegate(
                    livelinessLostDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_offered_incompatible_qos =
                Marshal.GetFunctionPointerForDelegate(
                    offeredIncompatibleQosDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_offered_deadline_missed =
                Marshal.GetFunctionPointerForDelegate(
                    offeredDeadlineMissedDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_publication_matched =
                Marshal.GetFunctionPointerForDelegate(
                    publicationMatchedDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_reliable_reader_activity_changed =
                Marshal.GetFunctionPointerForDelegate(
                    reliableReaderActivityChangedDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_reliable_writer_cache_changed =
                Marshal.GetFunctionPointerForDelegate(
                    reliableWriterCacheDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_service_request_accepted =
                Marshal.GetFunctionPointerForDelegate(
                    serviceRequestAcceptedDelegate);
            // The native slot is spelled on_application_acknowledgment, while the delegate and
            // handler it is wired to use the spelling Acknowledgement.
            participantListener.as_publisherlistener.as_datawriterlistener.on_application_acknowledgment =
                Marshal.GetFunctionPointerForDelegate(
                    ApplicationAcknowledgementReceivedDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_instance_replaced =
                Marshal.GetFunctionPointerForDelegate(
                    instanceReplacedDelegate);
            participantListener.as_publisherlistener.as_datawriterlistener.on_sample_removed =
                Marshal.GetFunctionPointerForDelegate(
                    sampleRemovedDelegate);

            // Reader-side delegates follow the same order as the writer side: every delegate is
            // assigned first, then the slots are filled.
            dataOnReadersDelegate =
                OnDataOnReadersCallback;
            subscriptionMatchedDelegate =
                OnSubscriptionMatchedCallback;
            dataAvailableDelegate =
                OnDataAvailableCallback;
            livelinessChangedDelegate =
                OnLivelinessChangedCallback;
            requestedDeadlineMissedDelegate =
                OnRequestedDeadlineMissedCallback;
            requestedIncompatibleQosDelegate =
                OnRequestedIncompatibleQosCallback;
            sampleLostDelegate =
                OnSampleLostCallback;
            sampleRejectedDelegate =
                OnSampleRejectedCallback;

            // on_data_on_readers is the only slot in as_subscriberlistener itself. The remaining
            // seven are reader slots under as_datareaderlistener.
            participantListener.as_subscriberlistener.on_data_on_readers =
                Marshal.GetFunctionPointerForDelegate(
                    dataOnReadersDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_subscription_matched =
                Marshal.GetFunctionPointerForDelegate(
                    subscriptionMatchedDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_data_available =
                Marshal.GetFunctionPointerForDelegate(
                    dataAvailableDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_liveliness_changed =
                Marshal.GetFunctionPointerForDelegate(
                    livelinessChangedDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_requested_deadline_missed =
                Marshal.GetFunctionPointerForDelegate(
                    requestedDeadlineMissedDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_requested_incompatible_qos =
                Marshal.GetFunctionPointerForDelegate(
                    requestedIncompatibleQosDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_sample_lost =
                Marshal.GetFunctionPointerForDelegate(
                    sampleLostDelegate);
            participantListener.as_subscriberlistener.as_datareaderlistener.on_sample_rejected =
                Marshal.GetFunctionPointerForDelegate(
                    sampleRejectedDelegate);
        }

        /// <summary>
        /// Every delegate type here uses the cdecl convention, with an unused first pointer and the
        /// entity pointer second. Parameter types and order must match the native callback exactly,
        /// or the arguments would be misread.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void InvalidLocalIdentityAdvanceNoticeCallback(
                IntPtr _,
                IntPtr nativeParticipant,
                ref DDS_InvalidLocalIdentityAdvanceNoticeStatus status);

        /// <summary>
        /// Participant-level handler. Like every handler in this class, it ignores the first native
        /// argument.
        /// </summary>
        private void OnInvalidLocalIdentityAdvanceNoticeCallback(
                IntPtr _,
                IntPtr nativeParticipant,
                ref DDS_InvalidLocalIdentityAdvanceNoticeStatus status)
        {
            // A managed exception unwinding into the native caller is not supported by the
            // runtime. So each handler wraps its work in try, logs failures through Config.Log,
            // and returns normally.
            try
            {
                // This lookup passes true as its second argument, while every other lookup in this
                // class passes false. The result is used without a null check, so if it is null,
                // the call below throws and the catch logs it.
                DomainParticipant participant = GetParticipant(nativeParticipant);
                // The ref status is wrapped in its managed counterpart through that type's ref
                // constructor before the participant receives it.
                participant.InvokeInvalidLocalIdentityAdvanceNotice(
                        new InvalidLocalIdentityAdvanceNoticeStatus(ref status));
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void InconsistentTopicCallback(
                IntPtr _,
                IntPtr nativeTopic,
                ref DDS_InconsistentTopicStatus status);

        /// <summary>
        /// Topic handler. The participant to notify is taken from the managed topic's
        /// DomainParticipant, not derived from the native pointer.
        /// </summary>
        private void OnInconsistentTopicCallback(
                IntPtr _,
                IntPtr nativeTopic,
                ref DDS_InconsistentTopicStatus status)
        {
            try
            {
                IAnyTopicInternal topic = GetTopic(nativeTopic);
                // If the lookup returns null, the event is dropped with nothing invoked and
                // nothing logged.
                if (topic != null)
                {
                    topic.DomainParticipant.InvokeInconsistentTopic(
                            topic,
                            new InconsistentTopicStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LivelinessLostCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_LivelinessLostStatus status);

        /// <summary>
        /// Writer handlers all share one shape: look up the managed writer, climb to its
        /// participant through writer.Publisher.DomainParticipant, and pass both the writer and the
        /// wrapped status.
        /// </summary>
        private void OnLivelinessLostCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_LivelinessLostStatus status)
        {
            try
            {

                AnyDataWriter writer = GetWriter(nativeWriter);
                // A null writer means nothing is invoked and nothing is logged. The same rule
                // holds in every writer and reader handler below.
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeLivelinessLost(
                            writer,
                            new LivelinessLostStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OfferedIncompatibleQosCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_OfferedIncompatibleQosStatus status);

        /// <summary>
        /// Same path as the liveliness handler, carrying the offered incompatible-QoS status
        /// instead.
        /// </summary>
        private void OnOfferedIncompatibleQosCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_OfferedIncompatibleQosStatus status)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeOfferedIncompatibleQos(
                            writer,
                            new OfferedIncompatibleQosStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OfferedDeadlineMissedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_OfferedDeadlineMissedStatus status);

        /// <summary>
        /// Same writer path, carrying the offered deadline-missed status.
        /// </summary>
        private void OnOfferedDeadlineMissedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_OfferedDeadlineMissedStatus status)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeOfferedDeadlineMissed(
                            writer,
                            new OfferedDeadlineMissedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PublicationMatchedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_PublicationMatchedStatus status);

        /// <summary>
        /// Same writer path, carrying the publication-matched status.
        /// </summary>
        private void OnPublicationMatchedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_PublicationMatchedStatus status)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokePublicationMatched(
                            writer,
                            new PublicationMatchedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReliableReaderActivityChangedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ReliableReaderActivityChangedStatus status);

        /// <summary>
        /// Despite its reader-related name, this is a writer slot. It receives a writer pointer and
        /// dispatches through the writer's publisher.
        /// </summary>
        private void OnReliableReaderActivityChangedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ReliableReaderActivityChangedStatus status)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeReliableReaderActivityChanged(
                            writer,
                            new ReliableReaderActivityChangedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReliableWriterCacheChangedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ReliableWriterCacheChangedStatus status);

        /// <summary>
        /// Same writer path, carrying the reliable writer cache status.
        /// </summary>
        private void OnReliableWriterCacheChangedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ReliableWriterCacheChangedStatus status)
        {
            try
            {

                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeReliableWriterCacheChanged(
                            writer,
                            new ReliableWriterCacheChangedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ServiceRequestAcceptedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ServiceRequestAcceptedStatus status);

        /// <summary>
        /// Same writer path, carrying the service-request-accepted status.
        /// </summary>
        private void OnServiceRequestAcceptedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_ServiceRequestAcceptedStatus status)
        {
            try
            {

                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeServiceRequestAccepted(
                            writer,
                            new ServiceRequestAcceptedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ApplicationAcknowledgementReceivedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_AcknowledgmentInfo info);

        /// <summary>
        /// Receives a DDS_AcknowledgmentInfo rather than a status struct, and wraps it as
        /// AcknowledgmentInfo before dispatch.
        /// </summary>
        private void OnApplicationAcknowledgementReceivedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_AcknowledgmentInfo info)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeApplicationAcknowledgementReceived(
                            writer,
                            new AcknowledgmentInfo(ref info));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void InstanceReplacedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_InstanceHandle_t instance);

        /// <summary>
        /// Passes the writer together with the replaced instance's handle, wrapped as
        /// Renlarex.Dds.Core.InstanceHandle.
        /// </summary>
        private void OnInstanceReplacedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_InstanceHandle_t instance)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeInstanceReplaced(
                            writer,
                            new Renlarex.Dds.Core.InstanceHandle(ref instance));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void SampleRemovedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_Cookie_t cookie);

        /// <summary>
        /// Passes the writer together with the removed sample's cookie, wrapped as
        /// Renlarex.Dds.Core.Cookie.
        /// </summary>
        private void OnSampleRemovedCallback(
                IntPtr _,
                IntPtr nativeWriter,
                ref DDS_Cookie_t cookie)
        {
            try
            {
                AnyDataWriter writer = GetWriter(nativeWriter);
                if (writer != null)
                {
                    writer.Publisher.DomainParticipant.InvokeSampleRemoved(
                            writer,
                            new Renlarex.Dds.Core.Cookie(ref cookie));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        /// <summary>
        /// Has no status parameter. The native callback delivers only the subscriber pointer, so
        /// the delegate has just two arguments.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DataOnReadersCallback(
                IntPtr _,
                IntPtr nativeSubscriber);

        private void OnDataOnReadersCallback(
                IntPtr _,
                IntPtr nativeSubscriber)
        {
            try
            {
                // Like the participant lookup, the result is used without a null check. So a null
                // subscriber ends in the catch below with a logged exception, not a silent drop as
                // in the writer and reader handlers.
                Subscriber subscriber = GetSubscriber(nativeSubscriber);
                subscriber.DomainParticipant.InvokeDataOnReaders(subscriber);
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        /// <summary>
        /// The reader delegate types from here on are declared private protected rather than
        /// private. Their marshalling attributes and shape are the same.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SubscriptionMatchedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SubscriptionMatchedStatus status);

        /// <summary>
        /// Reader handlers mirror the writer ones but climb to the participant through
        /// reader.Subscriber.DomainParticipant.
        /// </summary>
        private void OnSubscriptionMatchedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SubscriptionMatchedStatus status)
        {
            try
            {

                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeSubscriptionMatched(
                            reader,
                            new SubscriptionMatchedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void DataAvailableCallback(
                IntPtr _,
                IntPtr nativeReader);

        /// <summary>
        /// Only the reader is passed on. No sample data is read or copied in this handler.
        /// </summary>
        private void OnDataAvailableCallback(
                IntPtr _,
                IntPtr nativeReader)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeDataAvailable(reader);
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void LivelinessChangedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_LivelinessChangedStatus status);

        /// <summary>
        /// Same reader path, carrying the liveliness-changed status.
        /// </summary>
        private void OnLivelinessChangedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_LivelinessChangedStatus status)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeLivelinessChanged(
                            reader,
                            new LivelinessChangedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void RequestedDeadlineMissedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_RequestedDeadlineMissedStatus status);

        /// <summary>
        /// Same reader path, carrying the requested deadline-missed status.
        /// </summary>
        private void OnRequestedDeadlineMissedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_RequestedDeadlineMissedStatus status)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeRequestedDeadlineMissed(
                            reader,
                            new RequestedDeadlineMissedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void RequestedIncompatibleQosCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_RequestedIncompatibleQosStatus status);

        /// <summary>
        /// Same reader path, carrying the requested incompatible-QoS status.
        /// </summary>
        private void OnRequestedIncompatibleQosCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_RequestedIncompatibleQosStatus status)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeRequestedIncompatibleQos(
                            reader,
                            new RequestedIncompatibleQosStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SampleLostCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SampleLostStatus status);

        /// <summary>
        /// Same reader path, carrying the sample-lost status.
        /// </summary>
        private void OnSampleLostCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SampleLostStatus status)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeSampleLost(
                            reader,
                            new SampleLostStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private protected delegate void SampleRejectedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SampleRejectedStatus status);

        /// <summary>
        /// Same reader path. SampleRejectedStatus is written fully qualified, naming the type in
        /// Renlarex.Dds.Core.Status.
        /// </summary>
        private void OnSampleRejectedCallback(
                IntPtr _,
                IntPtr nativeReader,
                ref DDS_SampleRejectedStatus status)
        {
            try
            {
                AnyDataReader reader = GetReader(nativeReader);
                if (reader != null)
                {
                    reader.Subscriber.DomainParticipant.InvokeSampleRejected(
                            reader,
                            new Renlarex.Dds.Core.Status.SampleRejectedStatus(ref status));
                }
            }
            catch (Exception e) { Config.Log.Error(e, "An exception was thrown"); }
        }

        /// <summary>
        /// Maps a native participant pointer to its managed DomainParticipant. This is the only
        /// lookup here that passes true.
        /// </summary>
        private DomainParticipant GetParticipant(IntPtr nativeParticipant)
        {
            return NativeEntity.GetManagedEntity<DomainParticipant>(nativeParticipant, true);
        }

        /// <summary>
        /// Returns the internal topic interface, because that interface exposes the
        /// DomainParticipant the topic handler dispatches to.
        /// </summary>
        private IAnyTopicInternal GetTopic(IntPtr nativeTopic)
        {
            return NativeEntity.GetManagedEntity<IAnyTopicInternal>(
                    nativeTopic, false);
        }

        /// <summary>
        /// Maps a native writer pointer to its managed AnyDataWriter, or null, which the writer
        /// handlers check.
        /// </summary>
        private AnyDataWriter GetWriter(IntPtr nativeWriter)
        {
            return NativeEntity.GetManagedEntity<AnyDataWriter>(
                    nativeWriter, false);
        }

        /// <summary>
        /// Maps a native subscriber pointer to its managed Subscriber for the data-on-readers
        /// handler.
        /// </summary>
        private Subscriber GetSubscriber(IntPtr nativeSubscriber)
        {
            return NativeEntity.GetManagedEntity<Subscriber>(
                    nativeSubscriber, false);
        }

        /// <summary>
        /// Maps a native reader pointer to its managed AnyDataReader, or null, which the reader
        /// handlers check.
        /// </summary>
        private AnyDataReader GetReader(IntPtr nativeReader)
        {
            return NativeEntity.GetManagedEntity<AnyDataReader>(nativeReader, false);
        }
    }
#pragma warning restore IDE0060 // Remove unused parameter
}
