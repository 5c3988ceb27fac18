using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using Omg.Dds.Core;
using nint = System.IntPtr;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// The base class of <see cref="DataWriter{T}" /> that exposes most of its core
    /// methods and properties without requiring the use of generics.
    /// </summary>
    public abstract class AnyDataWriter : Entity
    {
        /// <summary>
        /// One manager tracks which statuses currently have subscribers on the native writer; every
        /// event accessor below and ResetEvents go through it, always under Lock(), so the native
        /// listener mask and the managed delegate fields change together.
        /// </summary>
        private readonly ListenerManager<NativeDataWriter> listenerManager =
            new ListenerManager<NativeDataWriter>();

        /// <summary>
        /// The <see cref="IAnyTopic" /> associated with this data-writer.
        /// </summary>
        /// <value>The topic.</value>
        public abstract IAnyTopic TopicUntyped { get; }

        /// <summary>
        /// The publisher to which this data-writer belongs.
        /// </summary>
        public abstract Publisher Publisher { get; }

        /// <summary>
        /// Modifies or adds sample to the collection of data maintained
        /// by the data-writer.
        /// </summary>
        /// <param name="sample">
        /// The new sample.
        /// </param>
        public abstract void WriteUntyped(object sample);

        /// <summary>
        /// Modifies or adds sample to the collection of data maintained by
        /// the data-writer.
        /// </summary>
        /// <param name="sample">
        /// The new sample.
        /// </param>
        /// <param name="writeParams">
        /// Optional parameters to pass along with the sample. See
        /// <see cref="DataWriter{T}.Write(T,WriteParams)" />.
        /// </param>
        public abstract void WriteUntyped(object sample, WriteParams writeParams);

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public abstract InstanceHandle RegisterInstanceUntyped(object sample);

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <param name="parameters">
        /// Parameters that must be applied when the instance is registered.
        /// See
        /// <see cref="DataWriter{T}.Write(T,WriteParams)" />.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public abstract InstanceHandle RegisterInstanceUntyped(
            object sample,
            WriteParams parameters);

        /// <summary>
        /// Retrieves the instance-handle that corresponds to the instance
        /// whose key fields are held by the given sample.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample that contains the key fields.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public abstract InstanceHandle LookupInstanceUntyped(object keyHolder);

        /// <summary>
        /// Retrieves the value of the sample's key fields of the instance.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample to be filled-in with the key values.
        /// </param>
        /// <param name="InstanceHandle">
        /// The instance-handle to request the key values for.
        /// </param>
        /// <returns>
        /// The resulting sample with the key set.
        /// </returns>
        public abstract object GetKeyValueUntyped(
            object keyHolder,
            in InstanceHandle InstanceHandle);

        /// <summary>
        /// Gets or sets the quality-of-service used by this data-writer.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The <see cref="Qos">Qos</see> property can be changed
        /// while the data-writer is enabled. The fields for which changes are
        /// allowed are the application-callback policies. The RENLAREX Data
        /// Distribution Service guarantees callback atomicity: if a
        /// user-provided call back was in progress while the QoS was modified, it
        /// will complete with the values of the QoS as they were before the
        /// change.
        /// </para>
        /// <para>
        /// If a reliable DataWriter's HistoryQosPolicy is KEEP_ALL_HISTORY_QOS,
        /// then the DataWriter's reliability QoS cannot be changed from
        /// ReliableReliabilityQosPolicy to BestEffortReliabilityQosPolicy.
        /// Attempting to make this change will result in a call to the
        /// DataWriter's InconsistentPolicyListener.
        /// </para>
        /// <para>
        /// If the <see cref="RtpsReliableWriterProtocol">RTPS Reliable
        /// Writer Protocol</see> AckResponseDelayQosPolicy's responseDelay is
        /// not DDS_DURATION_ZERO, the DataWriterQos must have
        /// DataWriterProtocol.disableInlinePositive set to FALSE and
        /// PublishMode.kind set to DDS_ASYNCHRONOUS_PUBLISH_MODE_QOS. Either one
        /// of these must be changed before the AckResponseDelayQosPolicy's
        /// responseDelay can be changed.
        /// </para>
        /// </remarks>
        public DataWriterQos Qos
        {
            get => Native.Qos;
            // NotNull rejects a null QoS here, before it reaches the native writer, so the native
            // entity is never handed a missing policy set.
            set => Native.Qos = value.NotNull();
        }

        /// <summary>
        /// Set once by the derived constructor and read by almost every member, so any member
        /// called before construction finishes would dereference null; only derived types in this
        /// assembly can assign it.
        /// </summary>
        internal NativeDataWriter Native { get; private protected set; }

        /// <summary>
        /// List all subscriptions that match the data-writer's.
        /// </summary>
        public IEnumerable<InstanceHandle> MatchedSubscriptions
            => Native.GetMatchedSubscriptions();

        /// <summary>
        /// The status object for statuses related to liveliness.
        /// </summary>
        public LivelinessLostStatus LivelinessLostStatus => Native.LivelinessLostStatus;

        /// <summary>
        /// The status object for statuses related to missing deadlines.
        /// </summary>
        public OfferedDeadlineMissedStatus OfferedDeadlineMissedStatus
            => Native.OfferedDeadlineMissedStatus;

        /// <summary>
        /// The status object for statuses related to incompatible QoS.
        /// </summary>
        public OfferedIncompatibleQosStatus OfferedIncompatibleQosStatus
            => Native.OfferedIncompatibleQosStatus;

        /// <summary>
        /// The status object for statuses related to publication match.
        /// </summary>
        public PublicationMatchedStatus PublicationMatchedStatus
            => Native.PublicationMatchedStatus;

        /// <summary>
        /// The communication status of a data-writer.
        /// </summary>
        public DataWriterProtocolStatus DataWriterProtocolStatus
            => Native.DataWriterProtocolStatus;

        /// <summary>
        /// The status object for statuses related to the cache within the
        /// underlying DataWriter.
        /// </summary>
        /// <value>The cache status.</value>
        public DataWriterCacheStatus DataWriterCacheStatus
            => Native.DataWriterCacheStatus;

        /// <summary>
        /// The status object returns some information associated with the
        /// reliable subscriber with which the reliable writer is
        /// communicating.
        /// </summary>
        /// <value>The reliable reader activity.</value>
        public ReliableReaderActivityChangedStatus ReliableReaderActivityChangedStatus
            => Native.ReliableReaderActivityChangedStatus;

        /// <summary>
        /// The status object returns information about the status of the cache
        /// of the reliable writer.
        /// </summary>
        /// <value>The writer cache status.</value>
        public ReliableWriterCacheChangedStatus ReliableWriterCacheChangedStatus
            => Native.ReliableWriterCacheChangedStatus;

        /// <summary>
        /// The status object contains various counters related to the
        /// acceptance of requests when acting as a service.
        /// </summary>
        /// <value>The service request accepted.</value>
        public ServiceRequestAcceptedStatus ServiceRequestAcceptedStatus
            => Native.ServiceRequestAcceptedStatus;

        /// <summary>
        /// Takes the instance offline.
        /// </summary>
        /// <param name="instanceHandle">
        /// The instance-handle that uniquely identifies the
        /// instance to dispose.
        /// </param>
        public void DisposeInstance(in InstanceHandle instanceHandle)
            => Native.DisposeInstance(instanceHandle);

        /// <summary>
        /// Takes the instance offline.
        /// </summary>
        /// <param name="parameters">
        /// The parameters of command for disposing the instance.
        /// </param>
        public void DisposeInstance(WriteParams parameters)
            => Native.DisposeInstance(parameters.NotNull());

        /// <summary>
        /// Indicate that the application is no longer interested in the
        /// particular instance. This method is a hint for the service, which
        /// might (or might not) use this information to optimize its behavior.
        /// </summary>
        /// <param name="instanceHandle">
        /// The instance-handle that uniquely identifies the instance to
        /// unregister.
        /// </param>
        public void UnregisterInstance(in InstanceHandle instanceHandle)
            => Native.UnregisterInstance(instanceHandle);

        /// <summary>
        /// Indicates that the application is no longer interested in the
        /// particular instance. This method is a hint for the service, which
        /// might (or might not) use this information to optimize its behavior.
        ///
        /// Use this version of the operation to write additional info along
        /// with unregister.
        /// </summary>
        /// <param name="parameters">
        /// Any additional parameters, such as the identity of the instance to
        /// unregister.
        /// </param>
        public void UnregisterInstance(WriteParams parameters)
            => Native.UnregisterInstance(parameters.NotNull());

        /// <summary>
        /// Gets the subscription data of a subscription matched with the
        /// local data-writer.
        /// </summary>
        /// <param name="subscriptionHandle">
        /// The instance-handle representing a subscription to a
        /// topic.
        /// </param>
        /// <returns>
        /// The data of the specified subscription.
        /// </returns>
        public SubscriptionBuiltinTopicData GetMatchedSubscriptionData(
            in InstanceHandle subscriptionHandle)
            => Native.GetMatchedSubscriptionData(in subscriptionHandle);

        /// <summary>
        /// Gets the subscription data of all the local data-writer’s matched
        /// subscriptions.
        /// </summary>
        /// <returns>
        /// The subscription data for the data-writer’s matched
        /// subscriptions.
        /// </returns>
        public IEnumerable<SubscriptionBuiltinTopicData> GetMatchedSubscriptionData()
        {
            // MatchedSubscriptions is read once, and each handle is queried afterwards, so a
            // subscription can stop matching between the two steps.
            foreach (var handle in MatchedSubscriptions)
            {
                // The Try variant is used instead of GetMatchedSubscriptionData so that a handle
                // whose data is no longer available yields null rather than throwing midway
                // through enumeration.
                var subscriptionData = Native.TryGetMatchedSubscriptionData(in handle);

                // Null entries are skipped, so the result can have fewer items than
                // MatchedSubscriptions; for example, three handles with one gone in between yield
                // two records.
                if (subscriptionData != null)
                {
                    // This is an iterator, so nothing is queried until the caller enumerates, and
                    // each enumeration queries the native writer again.
                    yield return subscriptionData;
                }
            }
        }

        /// <summary>
        /// Gets participant data for the local data-writer’s matched
        /// subscriptions.
        /// </summary>
        /// <param name="subscriptionHandle">
        /// The instance-handle representing a subscription to a
        /// topic.
        /// </param>
        /// <returns>
        /// The participant data of the data-writer’s matched
        /// subscription.
        /// </returns>
        public ParticipantBuiltinTopicData GetMatchedSubscriptionParticipantData(
            in InstanceHandle subscriptionHandle)
            => Native.GetMatchedSubscriptionParticipantData(in subscriptionHandle);

        /// <summary>
        /// Indicates whether or not the specified remote subscription has been
        /// discovered and is still alive.
        /// </summary>
        /// <param name="subscriptionHandle">
        /// The subscription's instance-handle.
        /// </param>
        /// <returns>
        /// <c>True</c> if the subscription is alive, <c>false</c> otherwise.
        /// </returns>
        public bool IsMatchedSubscriptionActive(in InstanceHandle subscriptionHandle)
            => Native.IsMatchedSubscriptionActive(in subscriptionHandle);

        /// <summary>
        /// Gets all locators for matched subscription.
        /// </summary>
        /// <returns>The matched subscription locators.</returns>
        public IEnumerable<Locator> GetMatchedSubscriptionLocators()
        {
            return Native.GetMatchedSubscriptionLocators();
        }

        /// <summary>
        /// Waits for all data sent with this data-writer to be acknowledged by
        /// matching readers that have a Reliable RELIABILITY QoS.
        /// </summary>
        /// <param name="maxWait">
        /// The maximum amount of time to block for this call.
        /// </param>
        /// <remarks>
        /// <para>
        /// If this method finishes before the duration specified by <paramref name="maxWait" />,
        /// then all data sent on this writer has been acknowledged. If the
        /// duration is reached before the acknowledgements are received, then
        /// this method fails.
        /// </para>
        /// <para>
        /// If the writer is connected to only best-effort readers, this method
        /// immediately returns success.
        /// </para>
        /// </remarks>
        public void WaitForAcknowledgments(Duration maxWait)
            => Native.WaitForAcknowledgments(maxWait);

        /// <summary>
        /// Used with Asynchronous Publishing: waits till all data queued for publication
        /// to actually be sent.
        /// </summary>
        /// <param name="maxWait">
        /// The maximum amount of time to block for this call.
        /// </param>
        /// <remarks>
        /// <para>
        /// Calling this operation causes the application thread to wait until the
        /// asynchronous writer thread empties its queue of samples. If the <paramref name="maxWait" /> expires
        /// before the write queue is emptied, then the method fails.
        /// </para>
        /// <para>
        /// Note that this method blocks only for a DataWriter for which PublishModeQosPolicy::kind
        /// is DDS_ASYNCHRONOUS_PUBLISH_MODE_QOS. If this method is called on a DataWriter with PublishModeQosPolicy::kind
        /// DDS_SYNCHRONOUS_PUBLISH_MODE_QOS, the method returns immediately.
        /// </para>
        /// </remarks>
        public void WaitForAsynchronousPublishing(Duration maxWait)
            => Native.WaitForAsynchronousPublishing(maxWait);

        /// <summary>
        /// Used with Deferred Acknowledgement. Returns true if all samples
        /// with the lower or equal sequence number represented by the
        /// sample identity have been acknowledged by the reader.
        /// </summary>
        /// <param name="sampleId">
        /// The identity of the sample to check.
        /// </param>
        /// <returns>
        /// True if the sample has been acknowledged, false otherwise.
        /// </returns>
        public bool IsSampleAppAcknowledged(in SampleIdentity sampleId)
            => Native.IsSampleAppAcknowledged(in sampleId);

        /// <summary>
        /// Manually asserts the liveliness of this data-writer.
        /// </summary>
        public void AssertLiveliness()
            => Native.AssertLiveliness();

        /// <summary>
        /// Gets the communication status of this data-writer for a particular
        /// matched subscription.
        /// </summary>
        /// <param name="subscriptionHandle">
        /// Handle of the subscription.
        /// </param>
        /// <returns>
        /// The communication status of a data-writer for the specified subscription.
        /// </returns>
        public DataWriterProtocolStatus GetMatchedSubscriptionDataWriterProtocolStatus(
            in InstanceHandle subscriptionHandle)
            => Native.GetMatchedSubscriptionDataWriterProtocolStatus(in subscriptionHandle);

        /// <summary>
        /// This method is an overloaded version of <see cref="GetMatchedSubscriptionDataWriterProtocolStatus(in InstanceHandle)" /> that uses an
        /// subscription locator instead of a subscription handle.
        /// </summary>
        /// <param name="subscriptionLocator">
        /// The subscription's locator.
        /// </param>
        /// <returns>
        /// The communication status of the data-writer for the subscription.
        /// </returns>
        public DataWriterProtocolStatus GetMatchedSubscriptionDataWriterProtocolStatus(
            Locator subscriptionLocator)
            => Native.GetMatchedSubscriptionDataWriterProtocolStatus(in subscriptionLocator);

        /// <summary>
        /// Flushes the samples that the data-writer has queued but not yet sent.
        /// </summary>
        public void Flush()
            => Native.Flush();

        /// <summary>
        /// The backing delegates are private so that subscription changes can only go through the
        /// accessors below, which keep the native status mask in step with them.
        /// </summary>
        private event LivelinessLostEventHandler LivelinessLostImpl;

        private event OfferedIncompatibleQosEventHandler OfferedIncompatibleQosImpl;

        private event OfferedDeadlineMissedEventHandler OfferedDeadlineMissedImpl;

        private event PublicationMatchedEventHandler PublicationMatchedImpl;

        private event ReliableReaderActivityChangedEventHandler ReliableReaderActivityChangedImpl;

        private event ReliableWriterCacheChangedEventHandler ReliableWriterCacheChangedImpl;

        private event ServiceRequestAcceptedEventHandler ServiceRequestAcceptedImpl;

        private event ApplicationAcknowledgementReceivedEventHandler
            ApplicationAcknowledgementReceivedImpl;

        private event InstanceReplacedEventHandler InstanceReplacedImpl;

        private event SampleRemovedEventHandler SampleRemovedImpl;

        /// <summary>
        /// Invoked when the data-writer fails to meet its <see cref="Liveliness" />
        /// QoS policy.
        /// </summary>
        /// <value>The liveliness lost event.</value>
        public event LivelinessLostEventHandler LivelinessLost
        {
            // The status bit is added on every subscription, even when a handler already exists,
            // so adding the same status more than once must be harmless in the listener manager.
            add
            {
                // The lock spans both the delegate update and the mask change, so a concurrent
                // remove cannot see an empty delegate and clear the bit between them.
                using (Lock())
                {
                    LivelinessLostImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.LivelinessLost);
                }
            }

            // The status bit is cleared only when the last handler is gone; removing one of two
            // handlers leaves the native listener enabled.
            remove
            {
                using (Lock())
                {
                    LivelinessLostImpl -= value;
                    // -= with a handler that was never added leaves the delegate unchanged, so the
                    // bit is cleared here only if the delegate was already null.
                    if (LivelinessLostImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.LivelinessLost);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the data-writer finds a <em>compatible</em> subscription with
        /// <em>incompatible</em> QoS.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Compatibility is based on the level of service requested by a subscription
        /// and the level of service offered by a publication.<para/>
        /// This could occur, for example, in a networked publisher/subscriber
        /// application in which a Reliable RELIABILITY publisher intended for use
        /// with a Reliable RELIABILITY subscriber is plugged into a network that
        /// was employing Best Effort RELIABILITY for subscriptions.
        /// </para>
        /// </remarks>
        public event OfferedIncompatibleQosEventHandler OfferedIncompatibleQos
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    OfferedIncompatibleQosImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.OfferedIncompatibleQos);
                }
            }

            // Only the removal of the final handler turns off the OfferedIncompatibleQos status on
            // the native writer.
            remove
            {
                using (Lock())
                {
                    OfferedIncompatibleQosImpl -= value;
                    if (OfferedIncompatibleQosImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.OfferedIncompatibleQos);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the data-writer fails to meet its <see cref="Deadline" />
        /// QoS policy.
        /// </summary>
        public event OfferedDeadlineMissedEventHandler OfferedDeadlineMissed
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    OfferedDeadlineMissedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.OfferedDeadlineMissed);
                }
            }

            // Only the removal of the final handler turns off the OfferedDeadlineMissed status on
            // the native writer.
            remove
            {
                using (Lock())
                {
                    OfferedDeadlineMissedImpl -= value;
                    if (OfferedDeadlineMissedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.OfferedDeadlineMissed);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the data-writer finds a matching data-reader.
        /// </summary>
        public event PublicationMatchedEventHandler PublicationMatched
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    PublicationMatchedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.PublicationMatched);
                }
            }

            // Only the removal of the final handler turns off the PublicationMatched status on the
            // native writer.
            remove
            {
                using (Lock())
                {
                    PublicationMatchedImpl -= value;
                    if (PublicationMatchedImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.PublicationMatched);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked to provide changes in reliable reader activity.
        /// </summary>
        public event ReliableReaderActivityChangedEventHandler ReliableReaderActivityChanged
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    ReliableReaderActivityChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableReaderActivityChanged);
                }
            }

            // Only the removal of the final handler turns off the ReliableReaderActivityChanged
            // status on the native writer.
            remove
            {
                using (Lock())
                {
                    ReliableReaderActivityChangedImpl -= value;
                    if (ReliableReaderActivityChangedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ReliableReaderActivityChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the reliable cache-state changes. This status is only
        /// applicable for reliable writers.
        /// </summary>
        public event ReliableWriterCacheChangedEventHandler ReliableWriterCacheChanged
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    ReliableWriterCacheChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableWriterCacheChanged);
                }
            }

            // Only the removal of the final handler turns off the ReliableWriterCacheChanged
            // status on the native writer.
            remove
            {
                using (Lock())
                {
                    ReliableWriterCacheChangedImpl -= value;
                    if (ReliableWriterCacheChangedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ReliableWriterCacheChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when a data-writer receives a service-request and accepts it.
        /// </summary>
        public event ServiceRequestAcceptedEventHandler ServiceRequestAccepted
        {
            // As with LivelinessLost, the mask bit is enabled on every add, while the lock is
            // held.
            add
            {
                using (Lock())
                {
                    ServiceRequestAcceptedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.ServiceRequestAccepted);
                }
            }

            // Only the removal of the final handler turns off the ServiceRequestAccepted status on
            // the native writer.
            remove
            {
                using (Lock())
                {
                    ServiceRequestAcceptedImpl -= value;
                    if (ServiceRequestAcceptedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ServiceRequestAccepted);
                    }

                }
            }
        }

        /// <summary>
        /// Invoked after the data-writer receives a sample application
        /// acknowledgement from the DataReader.
        /// </summary>
        public event ApplicationAcknowledgementReceivedEventHandler
            ApplicationAcknowledgementReceived
        {
            // The mask bit for this event has a DataWriter-specific name, and the dispatcher must
            // pass AcknowledgmentInfo rather than a status object.
            add
            {
                using (Lock())
                {
                    ApplicationAcknowledgementReceivedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterApplicationAcknowledgementReceived);
                }
            }

            // Only the removal of the final handler turns off the application-acknowledgement
            // status on the native writer.
            remove
            {
                using (Lock())
                {
                    ApplicationAcknowledgementReceivedImpl -= value;
                    if (ApplicationAcknowledgementReceivedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterApplicationAcknowledgementReceived);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when an instance of the data-writer is replaced.
        /// </summary>
        public event InstanceReplacedEventHandler InstanceReplaced
        {
            // The handler for this event receives the InstanceHandle of the replaced instance
            // rather than a status object.
            add
            {
                using (Lock())
                {
                    InstanceReplacedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterInstanceReplaced);
                }
            }

            // Only the removal of the final handler turns off the instance-replaced status on the
            // native writer.
            remove
            {
                using (Lock())
                {
                    InstanceReplacedImpl -= value;
                    if (InstanceReplacedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterInstanceReplaced);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when a sample is removed from the data-writer.
        /// </summary>
        public event SampleRemovedEventHandler SampleRemoved
        {
            // The handler for this event receives the Cookie of the removed sample rather than a
            // status object.
            add
            {
                using (Lock())
                {
                    SampleRemovedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.DataWriterSampleRemoved);
                }
            }

            // Only the removal of the final handler turns off the sample-removed status on the
            // native writer.
            remove
            {
                using (Lock())
                {
                    SampleRemovedImpl -= value;
                    if (SampleRemovedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterSampleRemoved);
                    }
                }
            }
        }

        /// <inheritdoc />
        public override void ResetEvents(
            StatusMask eventsToRemove = StatusMask.All)
        {
            // The mask and the delegate fields are cleared under the same lock used by the
            // accessors, so no add or remove can interleave and leave them out of step.
            using (Lock())
            {
                // The native mask is reset first; each flag checked below must use the same
                // StatusMask bit that its accessor passes to AddStatus, or a cleared delegate
                // would keep its native status enabled, or the reverse.
                listenerManager.ResetMask(Native, eventsToRemove);

                // HasFlag tests each bit on its own, so the default StatusMask.All clears every
                // handler, while a single-bit mask clears only that event.
                if (eventsToRemove.HasFlag(StatusMask.LivelinessLost))
                {
                    LivelinessLostImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.OfferedIncompatibleQos))
                {
                    OfferedIncompatibleQosImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.OfferedDeadlineMissed))
                {
                    OfferedDeadlineMissedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.PublicationMatched))
                {
                    PublicationMatchedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ReliableReaderActivityChanged))
                {
                    ReliableReaderActivityChangedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ReliableWriterCacheChanged))
                {
                    ReliableWriterCacheChangedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ServiceRequestAccepted))
                {
                    ServiceRequestAcceptedImpl = null;
                }
                if (eventsToRemove.HasFlag(
                    StatusMask.DataWriterApplicationAcknowledgementReceived))
                {
                    ApplicationAcknowledgementReceivedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataWriterInstanceReplaced))
                {
                    InstanceReplacedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataWriterSampleRemoved))
                {
                    SampleRemovedImpl = null;
                }
            }
        }

        /// <summary>
        /// These dispatchers are called by the native side; the null-conditional call makes a
        /// status with no handlers a no-op. Every handler receives this writer as the sender.
        /// </summary>
        internal void InvokeLivelinessLost(LivelinessLostStatus status)
        {
            LivelinessLostImpl?.Invoke(this, status);
        }

        internal void InvokeOfferedIncompatibleQos(
            OfferedIncompatibleQosStatus status)
        {
            OfferedIncompatibleQosImpl?.Invoke(this, status);
        }

        internal void InvokeOfferedDeadlineMissed(
            OfferedDeadlineMissedStatus status)
        {
            OfferedDeadlineMissedImpl?.Invoke(this, status);
        }

        internal void InvokePublicationMatched(PublicationMatchedStatus status)
        {
            PublicationMatchedImpl?.Invoke(this, status);
        }

        internal void InvokeReliableReaderActivityChanged(
            ReliableReaderActivityChangedStatus status)
        {
            ReliableReaderActivityChangedImpl?.Invoke(this, status);
        }

        internal void InvokeReliableWriterCacheChanged(
            ReliableWriterCacheChangedStatus status)
        {
            ReliableWriterCacheChangedImpl?.Invoke(this, status);
        }

        internal void InvokeServiceRequestAccepted(ServiceRequestAcceptedStatus status)
        {
            ServiceRequestAcceptedImpl?.Invoke(this, status);
        }

        internal void InvokeApplicationAcknowledgementReceived(
            AcknowledgmentInfo info)
        {
            ApplicationAcknowledgementReceivedImpl?.Invoke(this, info);
        }

        internal void InvokeInstanceReplaced(InstanceHandle handle)
        {
            InstanceReplacedImpl?.Invoke(this, handle);
        }

        internal void InvokeSampleRemoved(Cookie cookie)
        {
            SampleRemovedImpl?.Invoke(this, cookie);
        }

        /// <summary>
        /// Maps a native writer pointer back to its managed wrapper; the true argument is passed
        /// through unchanged to GetManagedEntity.
        /// </summary>
        internal static AnyDataWriter FromNative(nint nativeWriter)
        {
            return Renlarex.Dds.NativeInterface.Core.NativeEntity.GetManagedEntity<AnyDataWriter>(nativeWriter, true);
        }
    }
}
