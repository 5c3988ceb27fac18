/*
 * Publishes samples of one transport type on a DDS topic through a typed data writer, inside the
 * initialize, enable and de-initialize life cycle driven by the base publisher. DoInitialize gets
 * a shared topic from the bus manager's tracker and then creates the writer. DoEnable enables the
 * topic and then the writer, and DoDeInitialize disposes the writer before releasing the topic.
 * While enabled, Publish and Delete write straight through; while not enabled, a publisher that
 * needs a failover cache hands the sample to the bus manager's cache, and any other publisher
 * ignores the call. The public writes are serialized on the base class's interface lock.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    [CLSCompliant(false)]
    public class DataPublisher<TTransportType> : AbstractPublisher, IUntypedPublisher, IDataPublisher<TTransportType> where TTransportType : class, IDataTransportType, new()
    {
        /// <summary>
        /// Decided once in the constructor and never changed afterwards.
        /// </summary>
        private readonly bool _needFailoverCache;
        private DataWriter<TTransportType> _dataWriter;
        private ObjectTracker<IAnyTopic> _topicTracker;
        private Topic<TTransportType> _topic;
        private bool _disposed;

        internal DataPublisher(BusNetworkManager busManager, IBaseConfig config)
            : base(busManager, config?.QosProfile, config?.TopicName, config?.CoherentGroup)
        {
            // The base call uses null-conditional reads, so a null config reaches this guard
            // instead of failing inside the base initializer.
            Guard.ArgumentNotNull(config, nameof(config));

            TypeSupport = TypeSupportHelper.GetTypeSupportForType(typeof (TTransportType));

            // A cache is needed only for a state-information QoS profile, a failover stratum of 0
            // or more, and a role name that is not blank. For example, stratum -1 or a role of
            // whitespace turns caching off even for state information.
            _needFailoverCache = (config.QosProfile is StateInformationQosProfile && busManager.FailoverStratum >= 0 && !string.IsNullOrWhiteSpace(busManager.ManagerRoleName));

            // Registration comes last, after TypeSupport and the cache flag are set.
            busManager.RegisterDataPublisher(this);
        }

        // DDS entities retrieval
        protected ITypeSupport TypeSupport { get; }

        internal override bool needFailoverCache => _needFailoverCache;

        [CLSCompliant(false)]
        public DataWriter<TTransportType> DdsDataWriter
        {
            get
            {
                // Each DDS accessor throws once the publisher is disposed.
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DdsDataWriter");
                return _dataWriter;
            }
        }

        [CLSCompliant(false)]
        public override AnyDataWriter DdsDataWriterUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DdsDataWriterUntyped");
                return _dataWriter;
            }
        }

        [CLSCompliant(false)]
        public override IAnyTopic DdsTopicUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DdsTopicUntyped");
                return _topic;
            }
        }

        /// <summary>
        /// Reads through DdsTopic, so it is subject to the dispose check and relies on DoInitialize
        /// having set _topic.
        /// </summary>
        internal override InstanceHandle topicInstanceHandle => DdsTopic.InstanceHandle;

        [CLSCompliant(false)]
        public Topic<TTransportType> DdsTopic
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DdsTopic");
                return _topic;
            }
        }

        // User Interface
        public void Publish(TTransportType dataInstance)
        {
            // The public overloads pass no WriteParams, so DoPublish takes its plain Write path.
            Publish(dataInstance, null);
        }

        public void Delete(TTransportType dataInstance)
        {
            Delete(dataInstance, null);
        }

        // Life Cycle
        protected override void DoInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DoInitialize");

            base.DoInitialize(); // must be first

            // The topic must exist before the writer, because CreateDataWriter takes it as an
            // argument.
            InitializeTopic();

            InitializeDataWriter();
        }
        protected override void DoEnable()
        {
            Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DoEnable");

            base.DoEnable(); // must be first

            // The topic is enabled before the writer that is bound to it; each enable runs inside
            // the manager's exception handler together with the topic name.
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions(nameof(Renlarex.Dds.Core.Entity.Enable), BusManager, _topic, TopicName, () =>
            { _topic.Enable(); }); // _topic has been initialized in DoInitialize

            // Enable the writer
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions(nameof(Renlarex.Dds.Core.Entity.Enable), BusManager, _dataWriter, TopicName, () =>
            { _dataWriter.Enable(); });
        }

        protected override void DoDeInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DoDeInitialize");

            var writer = _dataWriter;
            // The field is cleared before Dispose runs, so the publisher no longer holds the
            // writer even if disposing it throws.
            _dataWriter = null;

            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("DisposeWriter", BusManager, writer, TopicName, () =>
            { writer.Dispose(); writer = null; });


            // The shared topic is not disposed here; this publisher only unregisters from the
            // tracker and drops its reference.
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("DisposeTopic", BusManager, _topic, TopicName, () =>
            {
                _topicTracker.UnregisterUser(this);

                _topic = null;
            });

            base.DoDeInitialize(); // must be last
        }

        
        /// <summary>
        /// Forwards to the manager's cache only while a cache is needed and the publisher is not
        /// enabled, stamped with the local current time. When the publisher is enabled, nothing is
        /// cached.
        /// </summary>
        internal void UpdateFailoverCache(TTransportType sample, bool isDeleted, WriteParams wParams)
        {
            if (_needFailoverCache && !Enabled)
            {
                BusManager.UpdateFailoverCache(this, sample, isDeleted, DateTime.Now, wParams);
            }
        }

        /// <summary>
        /// When enabled, writes at once with the given WriteParams. When not enabled, the sample
        /// goes to the failover cache with null WriteParams, so the caller's parameters are not
        /// kept.
        /// </summary>
        internal void Publish(TTransportType dataInstance, WriteParams writeParams)
        {
            lock (interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "Publish");

                Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

                if (Enabled)
                {
                    DoPublish(dataInstance, writeParams);
                    return;
                }

                if (_needFailoverCache)
                {
                    // cache only last value while not enabled
                    UpdateFailoverCache(dataInstance, false, null);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Publish, but when caching, the sample is flagged as deleted.
        /// </summary>
        internal void Delete(TTransportType dataInstance, WriteParams writeParams)
        {
            lock (interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "Delete");

                Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

                if (Enabled)
                {
                    DoDelete(dataInstance, writeParams);
                    return;
                }

                if (_needFailoverCache)
                {
                    // we cache last value only
                    UpdateFailoverCache(dataInstance, true, null);
                }
            }
        }

        // Helper
        private void InitializeTopic()
        {
            // Topics are shared by name through a tracker, and RegisterUser here pairs with
            // UnregisterUser in DoDeInitialize.
            _topicTracker = BusManager.RetrieveTopic(TopicName, typeof(TTransportType));
            _topicTracker.RegisterUser(this);
            _topic = _topicTracker.Object as Topic<TTransportType>;

            // QoS is applied only to a topic that is neither disposed nor enabled, so a shared
            // topic that another user has already enabled keeps its QoS.
            if (_topic.Disposed || _topic.Enabled)
            {
                // _topic is enabled, it should not be modified
                return;
            }

            TopicQos topicQos = this.QosProfile.GetTopicQos(this.TopicName);
            _topic.Qos = topicQos;
        }

        private void InitializeDataWriter()
        {
            var publisherQos = this.QosProfile.GetDataWriterQos(this.TopicName);

            _dataWriter = DdsPublisher.CreateDataWriter(_topic, publisherQos);
            // A null writer is turned into a BusNetworkException that carries the manager name,
            // domain id, DDS publisher and topic name.
            if (_dataWriter == null)
            {
                var exceptionContext = new DdsExceptionContext(BusManager.ManagerName, BusManager.DomainParticipant.DomainId, DdsPublisher, TopicName);
                throw new BusNetworkException(exceptionContext, exceptionContext.GetSanitizedMessage("create_datawriter"));
            }
        }

        /// <summary>
        /// With WriteParams, ReplaceAuto is set, and a nil instance handle is filled by registering
        /// the instance before Write; if the handle is still nil after Write, it is looked up by
        /// key. The caller's WriteParams therefore come back holding the instance handle. Without
        /// WriteParams, a plain Write is done.
        /// </summary>
        private void DoPublish(TTransportType dataInstance, WriteParams writeParams)
        {
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions(nameof(DataWriter<TTransportType>.Write), BusManager, _dataWriter, TopicName, () =>
            {
                // explicitly pass a WriteParam to enable automatic disposing of unregistered transport messages
                if (writeParams != null)
                {
                    writeParams.ReplaceAuto = true;

                    if (writeParams.InstanceHandle.IsNil())
                    {
                        // Register instance here and not within the call below. 
                        // Since we have optional parallel connector alternatives within the DataWriter (see Configuration  - "DataWriterQos - (Optional) Strict Reliable Write Async Wait Queue Size")
                        // it can happen that the instance is registered twice by the underlying routines. This is a programmers mistake and would immediately throw a runtime exception.
                        writeParams.InstanceHandle = _dataWriter.RegisterInstance(dataInstance);
                    }

                    _dataWriter.Write(dataInstance, writeParams);

                    if (writeParams.InstanceHandle.IsNil())
                    {
                        // lookup instance handle if it was not set by default writer - see also check of Write for dispose writer
                        writeParams.InstanceHandle = _dataWriter.LookupInstance(dataInstance);
                    }
                }
                else
                {
                    _dataWriter.Write(dataInstance);
                }
            });
        }

        /// <summary>
        /// Finds the instance handle by the sample's key. If the writer has no such instance, the
        /// handle is nil and nothing is disposed, with no error. With WriteParams, the found handle
        /// and ReplaceAuto are set on them before disposing.
        /// </summary>
        private void DoDelete(TTransportType dataInstance, WriteParams writeParams)
        {
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions(nameof(DataWriter<TTransportType>.DisposeInstance), BusManager, _dataWriter, TopicName, () =>
            {
                // A null writer after DoDeInitialize, or a null sample, makes the delete do
                // nothing.
                if (_dataWriter != null && dataInstance != null)
                {
                    var instanceHandle = _dataWriter.LookupInstance(dataInstance);
                    if (!instanceHandle.Equals(InstanceHandle.Nil))
                    {
                        // explicitly pass a WriteParam to enable automatic disposing of unregistered transport messages
                        if (writeParams != null)
                        {
                            writeParams.ReplaceAuto = true;
                            writeParams.InstanceHandle = instanceHandle;
                            _dataWriter.DisposeInstance(writeParams);
                        }
                        else
                        {
                            _dataWriter.DisposeInstance(ref instanceHandle);
                        }
                    }
                }
            });
        }

        // IUntypedWriter Interface
        void IUntypedPublisher.PublishUntyped(object dataInstance)
        {
            // Unlike Publish, the untyped path neither checks Enabled nor caches; it goes straight
            // to DoPublish, and the dispose and null checks run before the lock is taken.
            Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "PublishUntyped");

            Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

            lock (interfaceLock)
            {
                // An object that is not of the transport type is rejected with an
                // ArgumentException.
                if (!(dataInstance is TTransportType sample))
                {
                    throw new ArgumentException(@"Incorrect transport type", nameof(dataInstance));
                }

                DoPublish(sample, null);
            }
        }

        /// <summary>
        /// Follows the same rules as PublishUntyped, but disposes the instance through DoDelete.
        /// </summary>
        void IUntypedPublisher.DeleteUntyped(object dataInstance)
        {
            Fence.CheckCallerNotDisposed(_disposed, "DataPublisher", "DeleteUntyped");

            Guard.ArgumentNotNull(dataInstance, nameof(dataInstance));

            lock (interfaceLock)
            {
                if (!(dataInstance is TTransportType sample))
                {
                    throw new ArgumentException(@"Incorrect transport type", nameof(dataInstance));
                }

                DoDelete(sample, null);
            }
        }

        /// <summary>
        /// Runs its work once. On an explicit dispose, it first removes itself from the manager and
        /// then de-initializes while _disposed is still false, so the dispose checks inside
        /// DoDeInitialize pass. A finalizer call, with disposing false, only sets the flag.
        /// base.Dispose runs in the finally block even if de-initializing throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (interfaceLock)
                {
                    if (!_disposed)
                    {
                        if (disposing)
                        {
                            BusManager.InternalDeleteDataPublisher(this);

                            this.DeInitialize();
                        }

                        _disposed = true;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
