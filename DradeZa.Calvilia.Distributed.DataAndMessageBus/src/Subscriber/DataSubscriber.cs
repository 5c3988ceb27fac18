/*
 * Keeps a local cache of the latest sample for each DDS instance of one topic and raises update
 * and delete events as samples arrive. Initialization obtains a shared topic through the bus
 * manager's tracker and creates a data reader on it. The owning subscriber wrapper later calls
 * TakeSamples to drain the reader and NotifySample to deliver each sample. Delivered samples pass
 * a per-publication sequence-number check, then update or remove entries in an instance collection
 * that is exposed read-only and indexed by instance handle for key lookups. Deinitialization
 * releases reader and topic and clears both the cache and the sequence state.
 */
using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.CollectionUtils;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using static DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception.ExceptionHandlerExtension;
using InstanceState = Omg.Dds.Subscription.InstanceState;
using Guid = Renlarex.Dds.Core.Guid;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    /// <summary>
    /// Typed subscriber for one topic; TTransportType must implement ICloneable at runtime, because
    /// received and deleted samples are copied through a cast to ICloneable.
    /// </summary>
    [CLSCompliant(false)]
    public class DataSubscriber<TTransportType>
        : AbstractSubscriber, IDataSubscriber<TTransportType>
        where TTransportType : class, IDataTransportType, new()
    {
        /// <summary>
        /// Raised with the cached object after a valid sample has been stored, on the thread
        /// running NotifySample and under _lock.
        /// </summary>
        public event EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated;
        /// <summary>
        /// Raised for a not-alive sample, with the removed cached object or, if none was cached, a
        /// clone of the incoming sample.
        /// </summary>
        public event EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted;

        /// <summary>
        /// Secondary index from instance handle to cached object, built over the read-only view
        /// with LambdaKey as its key function; OnDataUpdate also writes entries directly when
        /// AddOrUpdate returns false.
        /// </summary>
        private readonly ObservingDictionary<InstanceHandle, TTransportType, IReadOnlyNotifyCollection<TTransportType>>
            _indexedKey;

        /// <summary>
        /// Latest object per instance handle; changed only by OnDataUpdate and cleared in
        /// DoDeInitialize.
        /// </summary>
        private readonly InstanceDictionaryBasedNotifyCollection<TTransportType> _instances;
        private readonly InstanceReadOnlyNotifyCollection<TTransportType> _readonlyInstances;
        private readonly BusNetworkManager _busManager;
        /// <summary>
        /// Serializes NotifySample so cache updates and the events they raise run one sample at a
        /// time; it is separate from InterfaceLock, which TakeSamples and Dispose hold.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Highest accepted sequence number per (publication GUID, instance handle);
        /// DropReplicationSample rejects any sample whose number is not above the stored one.
        /// </summary>
        private readonly Dictionary<(Guid, InstanceHandle), long> _sequenceNumbers = new Dictionary<(Guid, InstanceHandle), long>();
        /// <summary>
        /// Optional; when set, its writer is asked for an instance handle before the reader is.
        /// </summary>
        private readonly DataPublisher<TTransportType> _relatedDataPublisher;
        /// <summary>
        /// Shared topic holder; this subscriber registers as a user in InitializeTopic and only
        /// unregisters in DoDeInitialize rather than disposing the topic itself.
        /// </summary>
        private ObjectTracker<IAnyTopic> _topicTracker;
        private Topic<TTransportType> _topic;
        private DataReader<TTransportType> _dataReader;
        private bool _disposed;

        public virtual IReadOnlyNotifyCollection<TTransportType> DataInstances
        {
            get
            {
                // Each public accessor throws once the subscriber is disposed instead of handing
                // out a released entity.
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>),
                    nameof(DataInstances));
                return _readonlyInstances;
            }
        }

        public DataReader<TTransportType> DdsDataReader
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>),
                    nameof(DdsDataReader));
                return _dataReader;
            }
        }

        public Topic<TTransportType> DdsTopic
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>), nameof(DdsTopic));
                return _topic;
            }
        }

        public override IAnyTopic DdsTopicUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>),
                    nameof(DdsTopicUntyped));
                return _topic;
            }
        }

        public override AnyDataReader DdsDataReaderUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>),
                    nameof(DdsDataReaderUntyped));
                return _dataReader;
            }
        }

        /// <summary>
        /// Goes through DdsTopic, so it also throws after disposal.
        /// </summary>
        internal override InstanceHandle topicInstanceHandle => DdsTopic.InstanceHandle;

        internal DataSubscriber(BusNetworkManager busManager, IDataSubscriberConfig<TTransportType> config)
            : this(busManager, config, null)
        {
        }

        /// <summary>
        /// The config is validated only after the base constructor has run; with a null config the
        /// ?. accesses pass nulls to the base first.
        /// </summary>
        internal DataSubscriber(BusNetworkManager busManager, IDataSubscriberConfig<TTransportType> config,
            DataPublisher<TTransportType> relatedDataPublisher)
            : base(busManager, config?.QosProfile, config?.TopicName, config?.CoherentGroup)
        {
            Guard.ArgumentNotNull(config, nameof(config));
            _relatedDataPublisher = relatedDataPublisher;
            // Handlers from the config are attached before registration, so they are in place for
            // the first delivered sample.
            if (config.DataInstanceUpdated != null)
            {
                DataInstanceUpdated += config.DataInstanceUpdated;
            }

            if (config.DataInstanceDeleted != null)
            {
                DataInstanceDeleted += config.DataInstanceDeleted;
            }

            // The read-only view is built over _instances and then handed to the index, so the
            // three must be created in this order.
            _instances = new InstanceDictionaryBasedNotifyCollection<TTransportType>();
            _readonlyInstances = new InstanceReadOnlyNotifyCollection<TTransportType>(_instances);
            _indexedKey =
                new ObservingDictionary<InstanceHandle, TTransportType, IReadOnlyNotifyCollection<TTransportType>>(
                    _readonlyInstances, LambdaKey);
            _busManager = busManager;
            // Registration comes last so the manager only sees a fully built subscriber; the topic
            // and reader are created later in DoInitialize.
            busManager.RegisterDataSubscriber(this);
        }

        /// <summary>
        /// Resolves the filter's transport form to an instance handle, asking the related
        /// publisher's writer first and then the reader, and returns the cached object for that
        /// handle. Returns null for a null filter, for an instance neither side knows, or when
        /// nothing is cached under the handle.
        /// </summary>
        public TTransportType GetInstanceByKey(ITransportTypeFilter<TTransportType> filter)
        {
            if (filter == null)
            {
                return null;
            }

            TTransportType transportKey = filter.ToTransport();
            InstanceHandle handle = InstanceHandle.Nil;
            if (_relatedDataPublisher != null)
            {
                handle = _relatedDataPublisher.DdsDataWriter.LookupInstance(transportKey);
            }

            if (handle.IsNil())
            {
                handle = _dataReader.LookupInstance(transportKey);
            }

            if (handle.IsNil())
            {
                return null;
            }

            if (_indexedKey.TryGetValue(handle, out TTransportType result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Both hooks reject null arguments and raise their event synchronously on the caller's
        /// thread.
        /// </summary>
        protected virtual void OnDataInstanceUpdated(TTransportType dataSample, CalviliaSampleInfo info)
        {
            Guard.ArgumentNotNull(dataSample, nameof(dataSample));
            Guard.ArgumentNotNull(info, nameof(info));
            DataInstanceUpdated?.Invoke(this, new DataInstanceUpdatedEventArgs<TTransportType>(dataSample, info));
        }

        protected virtual void OnDataInstanceDeleted(TTransportType dataSample, CalviliaSampleInfo info)
        {
            Guard.ArgumentNotNull(dataSample, nameof(dataSample));
            Guard.ArgumentNotNull(info, nameof(info));
            DataInstanceDeleted?.Invoke(this, new DataInstanceDeletedEventArgs<TTransportType>(dataSample, info));
        }

        protected override void DoInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>), nameof(DoInitialize));
            base.DoInitialize();

            // Topic first, because the reader is created on _topic.
            InitializeTopic();
            InitializeDataReader();
        }

        protected override void DoDeInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>), nameof(DoDeInitialize));

            // The field is cleared before the reader is disposed, so TakeSamples and LambdaKey,
            // which test _dataReader for null, stop using it.
            DataReader<TTransportType> reader = _dataReader;
            _dataReader = null;
            // The reader is deleted before the topic it was created on, and its contained entities
            // go before the reader itself.
            ExceptionHandlerExtension.WrapAndRethrowDdsExceptions(BusManager.exceptionHandler, "delete", BusManager,
                reader, TopicName, () =>
                {
                    reader.DisposeContainedEntities();
                    reader.Dispose();
                    reader = null;
                });

            // The topic is shared through the tracker, so this only unregisters this subscriber
            // from it and drops the local reference.
            ExceptionHandlerExtension.WrapAndRethrowDdsExceptions(BusManager.exceptionHandler, "delete", BusManager,
                _topic, TopicName, () =>
                {
                    _topicTracker?.UnregisterUser(this);
                    _topic = null;
                });

            // Clearing the sequence state means that after a later reinitialization the first
            // sample for each GUID and instance is accepted whatever its number.
            _instances.Clear();
            _sequenceNumbers.Clear();

            base.DoDeInitialize();
        }

        /// <summary>
        /// Order is base, then topic, then reader, so the reader is enabled only after the topic it
        /// reads.
        /// </summary>
        protected override void DoEnable()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(DataSubscriber<TTransportType>), nameof(DoEnable));
            base.DoEnable();
            ExceptionHandlerExtension.WrapAndRethrowDdsExceptions(BusManager.exceptionHandler, "enable", BusManager, _topic, TopicName, () =>
            {
                _topic.Enable();
            });

            ExceptionHandlerExtension.WrapAndRethrowDdsExceptions(BusManager.exceptionHandler, "enable", BusManager, _dataReader, TopicName, () =>
            {
                _dataReader.Enable();
            });
        }

        /// <summary>
        /// Only the first call acts, under InterfaceLock; base.Dispose runs in the finally block
        /// even if deinitialization throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (InterfaceLock)
                {
                    if (!_disposed)
                    {
                        if (disposing)
                        {
                            BusManager.InternalDeleteDataSubscriber(this);
                            DeInitialize();
                        }

                        // _disposed is set after DeInitialize because DoDeInitialize checks it and
                        // would throw if it were already true.
                        _disposed = true;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Non - Public Interface Required Methods

        /// <summary>
        /// Drains the reader in batches, yielding one CalviliaSampleInfo per taken sample. The lock
        /// is taken when enumeration starts and held until the enumerator finishes or is disposed.
        /// A null reader yields nothing.
        /// </summary>
        protected internal override IEnumerable<CalviliaSampleInfo> TakeSamples()
        {
            lock (InterfaceLock)
            {
                while (true)
                {
                    if (_dataReader != null)
                    {
                        int count;
                        using (LoanedSamples<TTransportType> readList = _dataReader.Select().Take())
                        {
                            count = readList.Count;
                            foreach (LoanedSample<TTransportType> sample in readList)
                            {
                                // Invalid samples carry no data, so a fresh object stands in; for
                                // instance states other than NotAliveNoWriters its key fields are
                                // filled from the handle, otherwise it stays a default object.
                                TTransportType data = new TTransportType();
                                if (sample.Info.ValidData)
                                {
                                    // Valid data is cloned because the loaned sample goes back to
                                    // the reader when readList is disposed.
                                    data = (TTransportType)((ICloneable)sample.Data).Clone();
                                }
                                else if (sample.Info.State.Instance != InstanceState.NotAliveNoWriters)
                                {
                                    InstanceHandle handle = sample.Info.InstanceHandle;
                                    _dataReader.GetKeyValue(data, ref handle);
                                }

                                yield return new CalviliaSampleInfo(data, sample.Info, _dataReader);
                            }
                        }

                        // A full batch of exactly MaxSamplesPerRead may mean more samples are
                        // waiting, so another Take follows. With a limit of 32, a batch of 32
                        // repeats and a batch of 10 stops.
                        if (count == MaxSamplesPerRead && !_disposed)
                        {
                            continue;
                        }

                        break;
                    }

                    yield break;
                }
            }
        }

        /// <summary>
        /// Delivers one sample under _lock; a null sample is ignored, and any exception from
        /// caching or user handlers is logged as a warning instead of reaching the caller.
        /// </summary>
        protected internal override void NotifySample(CalviliaSampleInfo sample)
        {
            lock (_lock)
            {
                try
                {
                    if (sample == null)
                    {
                        return;
                    }

                    OnDataUpdate(sample, (TTransportType)sample.Sample);
                }
                catch (System.Exception ex)
                {
                    HandleException(_dataReader, ex,
                        "User action on topic {0} update threw an exception. See inner Exception.");
                }
            }
        }

        /// <summary>
        /// Key function for _indexedKey: the instance handle for an object, from the related writer
        /// first and then the reader. It returns Nil once disposed, when the reader has been
        /// released and the writer has no match, or when neither knows the instance.
        /// </summary>
        private InstanceHandle LambdaKey(TTransportType transport)
        {
            if (_disposed)
            {
                return InstanceHandle.Nil;
            }

            InstanceHandle handle = InstanceHandle.Nil;
            if (_relatedDataPublisher != null)
            {
                handle = _relatedDataPublisher.DdsDataWriter.LookupInstance(transport);
            }

            if (handle.IsNil() && _dataReader != null)
            {
                handle = _dataReader.LookupInstance(transport);
            }

            return handle;
        }

        private void InitializeTopic()
        {
            _topicTracker = BusManager.RetrieveTopic(TopicName, typeof(TTransportType));
            _topicTracker.RegisterUser(this);
            _topic = _topicTracker.Object as Topic<TTransportType>;
            // Topic QoS from the profile is applied only while the topic is live and not yet
            // enabled, so a topic already enabled by another user keeps its settings.
            if (!_topic.Disposed && !_topic.Enabled)
            {
                TopicQos qosOverride = qosProfile.GetTopicQos(TopicName);
                _topic.Qos = qosOverride;
            }
        }

        private void InitializeDataReader()
        {
            // Reader QoS comes from the profile for this topic and is then adjusted by
            // ConfigureMulticast; a null reader from the create call becomes a
            // BusNetworkException.
            DataReaderQos readerQos = qosProfile.GetDataReaderQos(TopicName);
            readerQos = ConfigureMulticast(readerQos);
            _dataReader = this.DdsSubscriber.CreateDataReader<TTransportType>(_topic, readerQos);
            if (_dataReader == null)
            {
                DdsExceptionContext context =
                    new DdsExceptionContext(BusManager.ManagerName, BusManager.DomainParticipant.DomainId,
                        this.DdsSubscriber, TopicName);
                throw new BusNetworkException(context, ExceptionHandlerExtension.GetSanitizedMessage(context, "create_datareader"));
            }

            // Registration needs _dataReader already set, because the wrapper keys its map on
            // DdsDataReaderUntyped.
            subscriberWrapper.RegisterDataReader(this);
        }

        /// <summary>
        /// Applies one sample to the cache. Valid data adds or updates the entry and raises
        /// DataInstanceUpdated; invalid data removes the entry and raises DataInstanceDeleted.
        /// </summary>
        private void OnDataUpdate(CalviliaSampleInfo sampleInfo, TTransportType forwarded)
        {
            if (DropReplicationSample(sampleInfo))
            {
                return;
            }

            if (sampleInfo.IsValidData)
            {
                // When AddOrUpdate returns false, the index entry for the handle is overwritten
                // with the value it reports; the event receives that value, not forwarded.
                if (!_instances.AddOrUpdate(sampleInfo.InstanceHandle, forwarded, out var currentValue))
                {
                    _indexedKey[sampleInfo.InstanceHandle] = currentValue;
                }

                OnDataInstanceUpdated(currentValue, sampleInfo);
            }
            else
            {
                if (_instances.TryRemove(sampleInfo.InstanceHandle, out var disposed))
                {
                    OnDataInstanceDeleted(disposed, sampleInfo);
                }
                else
                {
                    // No cached entry, so the deleted event gets a copy of the incoming sample,
                    // whose key fields TakeSamples filled from the handle.
                    TTransportType deleteEnvelope = (TTransportType)((ICloneable)forwarded).Clone();
                    OnDataInstanceDeleted(deleteEnvelope, sampleInfo);
                }
            }
        }

        /// <summary>
        /// Returns true for samples that must not reach the cache, and NotAliveNoWriters samples
        /// are always dropped. Otherwise a known related original publication GUID and its sequence
        /// number identify the sample, else the original pair does, and it is kept only if its
        /// number exceeds the last one accepted for that GUID and instance handle. Example: with 5
        /// stored, 5 or 3 is dropped and 7 is kept and stored; the first sample for a new pair is
        /// always kept.
        /// </summary>
        private bool DropReplicationSample(CalviliaSampleInfo sampleInfo)
        {
            if (sampleInfo.InstanceState == InstanceState.NotAliveNoWriters)
            {
                return true;
            }

            bool drop;
            var isReplicatorSample = !sampleInfo.RelatedOriginalPublicationVirtualGuid.Equals(Guid.Unknown);
            var key = isReplicatorSample
                ? sampleInfo.RelatedOriginalPublicationVirtualGuid
                : sampleInfo.OriginalPublicationVirtualGuid;
            var sequenceNumber = isReplicatorSample
                ? sampleInfo.RelatedOriginalPublicationVirtualSequenceNumber
                : sampleInfo.OriginalPublicationVirtualSequenceNumber;
            var instanceHandle = sampleInfo.InstanceHandle;
            if (_sequenceNumbers.TryGetValue((key, instanceHandle), out var cachedSeqNum))
            {
                if (cachedSeqNum < sequenceNumber)
                {
                    _sequenceNumbers[(key, instanceHandle)] = sequenceNumber;
                    drop = false;
                }
                else
                {
                    drop = true;
                }
            }
            else
            {
                _sequenceNumbers.Add((key, instanceHandle), sequenceNumber);
                drop = false;
            }

            // Every decision after the NotAliveNoWriters check is traced with both GUID and
            // sequence pairs, dropped samples included.
            _busManager.loggingManager.StdkFrameworkLoggingTraceHandler.Message(
                "Drop: {0}, IsReplicatorSample: {1}, Original GUID: {2}, Related GUID: {3}, " +
                "Original SequenceNumber: {4}, Related SequenceNumber: {5}, InstanceHandle: {6}, IsValidData: {7}",
                drop, isReplicatorSample, sampleInfo.OriginalPublicationVirtualGuid,
                sampleInfo.RelatedOriginalPublicationVirtualGuid, sampleInfo.OriginalPublicationVirtualSequenceNumber,
                sampleInfo.RelatedOriginalPublicationVirtualSequenceNumber, instanceHandle, sampleInfo.IsValidData);
            return drop;
        }

        /// <summary>
        /// Logs a warning naming the reader's topic, falling back to "unknown topic" when the
        /// reader is null or its topic description is not an Entity; nothing is logged if the
        /// logging manager is null.
        /// </summary>
        private void HandleException(AnyDataReader reader, System.Exception exception, string errorString)
        {
            string topicName = "unknown topic";
            ITopicDescription td = reader?.TopicDescription;
            if (td is Entity)
            {
                topicName = td.Name;
            }

            _busManager.loggingManager?.StdkFrameworkLoggingApplicationHandler.Warn(exception, errorString, topicName);
        }

        #endregion
    }
}
