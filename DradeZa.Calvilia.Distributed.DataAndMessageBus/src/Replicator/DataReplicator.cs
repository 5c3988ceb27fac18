/*
 * Joins a publisher and a subscriber on one topic into a single replicator. The constructor moves
 * the consumer's handlers from the config onto this object's events and puts its own private
 * handlers in their place, so the subscriber reports to the replicator first. Those handlers
 * rewrite each update or deletion from another writer through the local writer, keeping the
 * original sample identity and coherent-set bounds and refreshing the failover cache, then pass
 * the event on to consumers. Publish and Delete write through the publisher; on the master they
 * also hand a built sample straight to the local subscriber, whose reader the domain participant
 * is told to ignore. Dispose releases the subscriber before the publisher.
 */
using System;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using Renlarex.Dds.Core;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator
{
    using Exception = System.Exception;

    /// <summary>
    /// TTransportType must be a reference type with a public parameterless constructor; on the
    /// master, Delete also casts the instance to ICloneable, so a type without that interface
    /// throws InvalidCastException there.
    /// </summary>
    [System.CLSCompliant(false)]
    public class DataReplicator<TTransportType>
        : IDataReplicator<TTransportType>, IUntypedPublisher
        where TTransportType : class, IDataTransportType, new()

    {
        private readonly BusNetworkManager _busManager;
        private readonly IDataReplicatorConfig<TTransportType> _config;
        private bool _disposed;
        /// <summary>
        /// Set to null by Dispose(bool); the private handlers test it with a null-conditional
        /// before touching the writer.
        /// </summary>
        private DataPublisher<TTransportType> _publisher;
        private DataSubscriber<TTransportType> _subscriber;

        #region ---- Public Properties ----

        public Renlarex.Dds.Publication.Publisher DdsPublisher => _publisher.DdsPublisher;
        public AnyDataWriter DdsDataWriter => _publisher.DdsDataWriterUntyped;
        public Renlarex.Dds.Subscription.Subscriber DdSubscriber => _subscriber.DdsSubscriber;
        /// <summary>
        /// The subscriber exposes its reader untyped, so it is cast back to the typed reader here;
        /// Publish and Delete attach this reader to the samples they build.
        /// </summary>
        public DataReader<TTransportType> DdsDataReader => (DataReader<TTransportType>)_subscriber.DdsDataReaderUntyped;
        /// <summary>
        /// Both the publisher and subscriber entries inside this object carry the same monitoring
        /// handle, which is set in the constructor.
        /// </summary>
        public ReplicatorMonitoring MonitoringInfo { get; }

        #endregion

        #region ---- Constructor, Destructor ----

        /// <summary>
        ///     Constructs a new DataReplicator object.
        /// </summary>
        /// <param name="busManager">Bus network manager</param>
        /// <param name="config">
        ///     The failover reader config needs to use the same device, port
        ///     and queue names that are used by the writer (configured by WriterSetup.xml).
        /// </param>
        internal DataReplicator(BusNetworkManager busManager, IDataReplicatorConfig<TTransportType> config)
        {
            Guard.ArgumentNotNull(config, nameof(config));
            Guard.ArgumentNotNull(busManager, nameof(busManager));

            _busManager = busManager;
            _config = config;
            _publisher = new DataPublisher<TTransportType>(busManager, config);

            // The consumer's handlers must be copied onto this object's events before the config
            // fields are overwritten just below, or they would be lost.
            if (config.DataInstanceUpdated != null)
                DataInstanceUpdated += config.DataInstanceUpdated;
            if (config.DataInstanceDeleted != null)
                DataInstanceDeleted += config.DataInstanceDeleted;

            // From here on, the config points at the replicator's handlers, so the subscriber
            // built next raises its notifications into them.
            config.DataInstanceDeleted = SubscriberDataInstanceDeleted;
            config.DataInstanceUpdated = SubscriberDataInstanceUpdated;

            // The subscriber also gets the publisher, which is why the publisher has to be created
            // first.
            _subscriber = new DataSubscriber<TTransportType>(busManager, config, _publisher);

            // tell the domain participant to ignore this subscription because a subscriber/publisher pattern is used
            // -> respective publishing writers
            var subscriberHandle = _subscriber.DdsDataReader.InstanceHandle;
            // IgnoreSubscription takes the handle by reference, so a local copy of the reader's
            // handle is passed.
            busManager.DomainParticipant.IgnoreSubscription(ref subscriberHandle);

            // link the monitor infos of the publisher and subscriber
            var monitoringHandle = System.Guid.NewGuid().ToString();

            _publisher.MonitoringInfo.IsReplicatorEntity = true;
            _subscriber.MonitoringInfo.IsReplicatorEntity = true;

            // One fresh GUID string goes to both monitoring records, which links the publisher and
            // subscriber entries of this replicator.
            _publisher.MonitoringInfo.MonitoringHandle = monitoringHandle;
            _subscriber.MonitoringInfo.MonitoringHandle = monitoringHandle;

            MonitoringInfo = new ReplicatorMonitoring
            {
                MonitoringPublisher = _publisher.MonitoringInfo,
                MonitoringSubscriber = _subscriber.MonitoringInfo
            };
        }

        /// <summary>
        ///     Gets called when the subscriber writes a new instance.
        /// </summary>
        /// <remarks>Writes all new instances also to the real-time data base.</remarks>
        private void SubscriberDataInstanceUpdated(object sender, IDataInstanceUpdatedEventArgs<TTransportType> e)
        {
            try
            {
                // Every early return below still runs the finally block, so consumers see the
                // update even when nothing is rewritten.
                if (_publisher?.DdsDataWriterUntyped == null || _publisher.DdsPublisher == null)
                    return;

                // Only the concrete argument type carries the publication handle, identity and
                // coherent-set fields; other implementations are passed on unchanged.
                var data = e as DataInstanceUpdatedEventArgs<TTransportType>;
                if (data == null)
                    return;

                var writerHandle = _publisher.DdsDataWriterUntyped.InstanceHandle;

                // A nil writer handle leaves nothing to compare publication handles against, so
                // rewriting is skipped.
                if (writerHandle.IsNil())
                    return;

                var sample = e.DataSample;

                // ignore instances, that were written by this instance
                if (data.publicationHandle.Equals(writerHandle))
                {
                    // this sample was published by the publisher part
                    return;
                }

                // The identity starts as the original writer's GUID and sequence number. When the
                // related GUID is Guid.Unknown, it stays that way; otherwise the related GUID and
                // sequence number replace it.
                var identity = new SampleIdentity(data.originalPublicationVirtualGuid,
                    data.originalPublicationVirtualSequenceNumber);

                if (!data.relatedOriginalPublicationVirtualGuid.Equals(Renlarex.Dds.Core.Guid.Unknown))
                    // note: related Samples are not supported by the writer API, but they are sent by the publisher part, and so
                    // they shold be present also on the other master
                    identity = new SampleIdentity(data.relatedOriginalPublicationVirtualGuid,
                        data.relatedOriginalPublicationVirtualSequenceNumber);

                // The identity goes into RelatedSampleIdentity and the source timestamp is copied,
                // so the rewritten sample keeps the timing and origin of the incoming one.
                var writeParams = new WriteParams {RelatedSampleIdentity = identity, SourceTimestamp = data.sourceTimestamp};
                // Coherent sets are mirrored one sample at a time: the sample flagged first opens
                // the set and the one flagged last closes it, so a three-sample set spans three
                // calls.
                if (data.isFirstCoherentSetSample)
                {
                    _publisher.DdsPublisher?.BeginCoherentChanges();
                }

                // write sample with orginal writer identity
                _publisher.DdsDataWriterUntyped?.WriteUntyped(sample, writeParams);
                // The false argument marks this as a live write; the deletion handler passes true.
                _publisher.UpdateFailoverCache(sample, false, writeParams);

                if (data.isLastCoherentSetSample)
                {
                    _publisher.DdsPublisher?.EndCoherentChanges();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the manager name and not rethrown, so the consumer
                // event in finally still fires.
                _busManager.loggingManager.StdkFrameworkLoggingApplicationHandler.Error(ex, 
                    "An error occurred when writing historical data {0}.", _busManager.ManagerName);
            }
            finally
            {
                DataInstanceUpdated?.Invoke(this, e);
            }
        }

        /// <summary>
        ///     Gets called when the subscriber deletes an instance.
        /// </summary>
        /// <remarks>Deletes all new instances also to the real-time data base.</remarks>
        private void SubscriberDataInstanceDeleted(object sender, IDataInstanceDeletedEventArgs<TTransportType> e)
        {
            try
            {
                if (_publisher?.DdsDataWriterUntyped == null || _publisher.DdsPublisher == null)
                    return;

                var data = e as DataInstanceDeletedEventArgs<TTransportType>;
                if (data == null)
                    return;

                var writerHandle = _publisher.DdsDataWriterUntyped.InstanceHandle;

                if (writerHandle.IsNil())
                    return;

                var sample = e.DataSample;

                // ignore instances, that were deleted by this instance
                if (data.publicationHandle.Equals(writerHandle))
                {
                    // this deletion was requested by the publisher part
                    // nothing has to be done here
                    return;
                }

                var identity = new SampleIdentity(data.originalPublicationVirtualGuid,
                    data.originalPublicationVirtualSequenceNumber);
                if (!data.relatedOriginalPublicationVirtualGuid.Equals(Renlarex.Dds.Core.Guid.Unknown))
                    // note: related Samples are not supported by the writer API, but they are sent by the publisher part, and so
                    // they shold be present also on the other master
                    identity = new SampleIdentity(data.relatedOriginalPublicationVirtualGuid,
                        data.relatedOriginalPublicationVirtualSequenceNumber);

                // Unlike the update path, the instance handle is included, because DisposeInstance
                // gets no sample and must know which instance to dispose.
                var writeParams = new WriteParams
                {
                    InstanceHandle = data.instanceHandle,
                    RelatedSampleIdentity = identity,
                    SourceTimestamp = data.sourceTimestamp
                };
                if (data.isFirstCoherentSetSample)
                {
                    _publisher.DdsPublisher?.BeginCoherentChanges();
                }

                // write sample with orginal writer identity
                _publisher.DdsDataWriterUntyped?.DisposeInstance(writeParams);
                // The true argument tells the failover cache that this instance was disposed.
                _publisher.UpdateFailoverCache(sample, true, writeParams);

                if (data.isLastCoherentSetSample)
                {
                    _publisher.DdsPublisher?.EndCoherentChanges();
                }
            }
            catch (Exception ex)
            {
                _busManager.loggingManager.StdkFrameworkLoggingApplicationHandler.Error(ex,
                    "An error occurred when deleting historical data {0}.", _busManager.ManagerName);
            }
            finally
            {
                // Deletions are passed to consumers only when the arguments are the concrete type
                // and carry a real instance handle; a nil handle is logged as a warning instead.
                // Arguments of any other type are dropped without a log entry.
                if (e is DataInstanceDeletedEventArgs<TTransportType> deleted)
                {
                    if (!deleted.instanceHandle.IsNil())
                    {
                        DataInstanceDeleted?.Invoke(this, e);
                    }
                    else
                    {
                        _busManager.loggingManager.StdkFrameworkLoggingApplicationHandler.Warn(
                            "Received unknown instance delete sample.");
                    }
                }
            }
        }

        #endregion

        #region ---- IDataReceiver ----

        public string TopicName => _config.TopicName;

        public void Publish(TTransportType dataInstance)
        {
            // The disposed check comes before argument validation, so a disposed replicator
            // reports disposal even for a null instance.
            Fence.CheckCallerNotDisposed(_disposed, nameof(DataReplicator<TTransportType>), nameof(Publish));

            Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

            // if master, also write to local subscriber
            var writeParams = new WriteParams();
            // The publisher fills writeParams during the write. The instance handle, identity and
            // flag read below are only valid after this call.
            _publisher.Publish(dataInstance, writeParams);
            // On the master, the local subscriber is fed directly with a sample built from the
            // write results.
            if (_busManager.IsMaster)
            {
                var sample = new CalviliaSampleInfo
                {
                    Sample = dataInstance,
                    DataReader = DdsDataReader,
                    InstanceHandle = writeParams.InstanceHandle,
                    InstanceState = Omg.Dds.Subscription.InstanceState.Alive,
                    IsValidData = true,
                    OriginalPublicationVirtualGuid = writeParams.Identity.WriterGuid,
                    OriginalPublicationVirtualSequenceNumber = writeParams.Identity.SequenceNumber,
                    Flag = writeParams.Flag,
                    PublicationHandle = _publisher.DdsDataWriterUntyped.InstanceHandle
                };
                _subscriber.NotifySample(sample);
            }
        }

        public void Delete(TTransportType dataInstance)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(DataReplicator<TTransportType>), nameof(Delete));

            Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

            // if master, also write to local subscriber
            var writeParams = new WriteParams();
            _publisher.Delete(dataInstance, writeParams);
            if (_busManager.IsMaster)
            {
                // The built deletion sample holds a clone rather than the caller's instance.
                var deletionSample = (TTransportType)((ICloneable)dataInstance).Clone();

                var sample = new CalviliaSampleInfo
                {
                    Sample = deletionSample,
                    DataReader = DdsDataReader,
                    InstanceHandle = writeParams.InstanceHandle,
                    InstanceState = Omg.Dds.Subscription.InstanceState.NotAliveDisposed,
                    IsValidData = false,
                    OriginalPublicationVirtualGuid = writeParams.Identity.WriterGuid,
                    OriginalPublicationVirtualSequenceNumber = writeParams.Identity.SequenceNumber,
                    Flag = writeParams.Flag,
                    PublicationHandle = _publisher.DdsDataWriterUntyped.InstanceHandle
                };
                _subscriber.NotifySample(sample);
            }
        }

        /// <summary>
        /// Forwards straight to the publisher, so no disposed check runs and no local master
        /// notification is sent, unlike Publish.
        /// </summary>
        void IUntypedPublisher.PublishUntyped(object dataInstance)
        {
            ((IUntypedPublisher)_publisher).PublishUntyped(dataInstance);
        }

        /// <summary>
        /// Forwards straight to the publisher, so no disposed check runs and no local master
        /// notification is sent, unlike Delete.
        /// </summary>
        void IUntypedPublisher.DeleteUntyped(object dataInstance)
        {
            ((IUntypedPublisher)_publisher).DeleteUntyped(dataInstance);
        }

        #endregion
        /// <summary>
        ///     Notifies consumer of new data.
        /// </summary>
        public event EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated;

        public event EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted;

        /// <summary>
        ///     Data instances in receiver.
        /// </summary>
        public IReadOnlyNotifyCollection<TTransportType> DataInstances
        {
            get
            {
                // The disposed check runs before the subscriber is read, because Dispose sets it
                // to null.
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataReplicator<TTransportType>),
                    nameof(DataInstances));

                return _subscriber.DataInstances;
            }
        }

        public TTransportType GetInstanceByKey(ITransportTypeFilter<TTransportType> filter)
        {
            // No disposed check is made here; the lookup goes straight to the subscriber.
            return _subscriber.GetInstanceByKey(filter);
        }
        #region ---- IDisposable ----

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return at once, so disposing twice is harmless.
            if (_disposed)
                return;
            if (disposing)
            {
                if (_subscriber != null)
                {
                    // The replicator's handlers are unhooked before the subscriber is disposed, so
                    // no late notification reaches a publisher that is being torn down.
                    _subscriber.DataInstanceUpdated -= SubscriberDataInstanceUpdated;
                    _subscriber.DataInstanceDeleted -= SubscriberDataInstanceDeleted;
                    _subscriber.Dispose();
                    _subscriber = null;
                }
                if (_publisher != null)
                {
                    // The publisher is disposed after the subscriber, because the subscriber was
                    // built with a reference to it.
                    _publisher.Dispose();
                    _publisher = null;
                }
            }

            // The flag is set even when disposing is false, which blocks Publish, Delete and
            // DataInstances from then on.
            _disposed = true;
        }

        #endregion
    }
}
