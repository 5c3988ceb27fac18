/*
 * Receives JSON-encoded commands of type T over a DDS topic of plain strings and raises
 * CommandReceived with each deserialized message. Setup runs in order: the constructor builds the
 * QoS profile and registers with the bus manager. DoInitialize then gets the shared topic and
 * creates the reader, and DoEnable enables the topic and then the reader. The base class drives
 * delivery by calling TakeSamples and then NotifySample for each result. TakeSamples turns valid
 * string samples into CalviliaSampleInfo objects under InterfaceLock, and NotifySample
 * deserializes them outside it. DoDeInitialize and Dispose reverse the setup and unregister from
 * the manager.
 */
using System.Collections.Generic;
using Omg.Dds.Core;
using Omg.Dds.Subscription;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Topics.Cft;
using Renlarex.Types.Builtin;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using Time = Omg.Dds.Core.Time;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    using System;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

#pragma warning disable CS3009 // Base type is not CLS-compliant
    [CLSCompliant(false)]
    public sealed class RemoteCommandSubscriber<T> : AbstractSubscriber, IRemoteCommandSubscriber<T>
    {
        // ReSharper disable once JoinDeclarationAndInitializer
        private readonly BusNetworkManager _busManager;
        private bool _disposed;
        private Topic<StringTopicType> _topic;
        private ObjectTracker<IAnyTopic> _topicTracker;
        private DataReader<StringTopicType> _reader;
        /// <summary>
        /// Both parts of this text are fixed, so every closed generic type gets the same prefix for
        /// its log entries.
        /// </summary>
        private static readonly string _logMessagePrefix = typeof(RemoteCommandSubscriber<>).Namespace + ": RemoteCommandSubscriber";
        public event EventHandler<CommandReceivedEventArgs<T>> CommandReceived;
        /// <summary>
        /// Throws once the subscriber is disposed. Before initialization, or after DoDeInitialize,
        /// it returns null.
        /// </summary>
        public override AnyDataReader DdsDataReaderUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandSubscriber", nameof(DdsDataReaderUntyped));
                return _reader;
            }
        }
        public override IAnyTopic DdsTopicUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandSubscriber", nameof(DdsTopicUntyped));
                return _topic;
            }
        }
        /// <summary>
        /// Not guarded against disposal; it dereferences _topic directly, so it needs an
        /// initialized topic.
        /// </summary>
        internal override InstanceHandle topicInstanceHandle => _topic.InstanceHandle;

        internal RemoteCommandSubscriber(BusNetworkManager busManager, IRemoteCommandSubscriberConfig<T> config) : base(busManager, busManager?.QosParser.CreateRemoteCommandQosProfile(), config?.TopicName, null)
        {
            // createQosProfile must be called to ensure profile to be loaded - else factory might create wrong default profile
            Guard.ArgumentNotNull(config, nameof(config));

            // A value of -1 or lower keeps the profile's multicast setting; for example, 0 sets
            // group 0.
            if (config.MulticastGroup > -1)
            {
                qosProfile.MulticastGroup = config.MulticastGroup;
            }

            if (config.CommandReceived != null)
            {
                CommandReceived += config.CommandReceived;
            }
            // Registration with the manager is the last step, after the configured handler is
            // attached.
            _busManager = busManager;
            busManager.RegisterRemoteCommandSubscriber<T>(this);
        }

        protected override void DoInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandSubscriber", nameof(DoInitialize));
            base.DoInitialize();
            InitializeTopic();
            // The reader is created last because it needs both the subscriber from
            // base.DoInitialize and the topic set just before.
            InitializeDataReader();
        }

        protected override void DoDeInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandSubscriber", nameof(DoDeInitialize));

            var oldReader = _reader;
            // The field is cleared before the reader is disposed, so TakeSamples, which checks
            // _reader under InterfaceLock, stops instead of using a disposed reader.
            _reader = null;
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("delete", BusManager, oldReader, TopicName,
                () =>
                {
                    oldReader.DisposeContainedEntities();
                    oldReader.Dispose();
                    oldReader = null;
                });

            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("delete", BusManager, _topic, TopicName,
                () =>
                {
                    // The topic is not disposed here. This subscriber is only unregistered from
                    // the tracker it was obtained from.
                    _topicTracker.UnregisterUser(this);
                    _topic = null;
                });
            base.DoDeInitialize();
        }

        protected override void DoEnable()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandSubscriber", nameof(DoEnable));
            base.DoEnable();

            // The topic is enabled before the reader created on it.
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("enable", BusManager, _topic, TopicName,
                () => { _topic.Enable(); });

            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("enable", BusManager, _reader, TopicName,
                () => { _reader.Enable(); });
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Under InterfaceLock the flag check and teardown run only once. Manager deletion
                // and DeInitialize happen only when disposing is true, and base.Dispose runs even
                // if they throw.
                lock (InterfaceLock)
                {
                    if (!_disposed)
                    {
                        if (disposing)
                        {
                            BusManager.InternalDeleteRemoteCommandSubscriber(this);
                            DeInitialize();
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

        /// <summary>
        /// An iterator. Each batch is taken and copied while InterfaceLock is held, but yielded
        /// only after the lock is released, so consumers run without the lock or the taken
        /// collection. Invalid samples are counted but not yielded. For example, with
        /// MaxSamplesPerRead 10, a batch of 10 with 3 invalid yields 7 and still reads again.
        /// </summary>
        protected internal override IEnumerable<CalviliaSampleInfo> TakeSamples()
        {
            int samples;
            do
            {
                var sampleList = new List<CalviliaSampleInfo>();
                var takenCount = 0;

                lock (InterfaceLock)
                {
                    if (_reader == null)
                    {
                        break;
                    }

                    using (var samplesToProcess = _reader.Select().Take())
                    {
                        foreach (var oneSample in samplesToProcess)
                        {
                            takenCount++;
                            if (!oneSample.Info.ValidData)
                            {
                                continue;
                            }

                            // The string payload is stored as Sample, and NotifySample reads it
                            // back with an as-string cast.
                            var data = oneSample.Data.ToString();
                            sampleList.Add(new CalviliaSampleInfo(data, oneSample.Info, _reader));
                        }
                    }
                }

                samples = takenCount;
                foreach (var sample in sampleList)
                {
                    yield return sample;
                }
            } while (samples == MaxSamplesPerRead && !_disposed);
        }

        /// <summary>
        /// Any exception from deserializing or from CommandReceived handlers that OnDataUpdate does
        /// not catch is logged here and does not reach the caller.
        /// </summary>
        protected internal override void NotifySample(CalviliaSampleInfo sample)
        {
            try
            {
                OnDataUpdate(sample.Sample as string);
            }
            catch (System.Exception ex)
            {
                HandleException(_reader, ex, "User action on topic {0} update threw an exception. See inner Exception.");
            }
        }

        private void InitializeTopic()
        {
            _topicTracker = BusManager.RetrieveTopic(TopicName, typeof(StringTopicType));
            _topicTracker.RegisterUser(this);

            _topic = _topicTracker.Object as Topic<StringTopicType>;

            // QoS is applied only to a topic that is neither disposed nor enabled; otherwise the
            // topic is used as it is.
            if (_topic.Disposed || _topic.Enabled)
            {
                return;
            }

            var topicQos = qosProfile.GetTopicQos(TopicName);
            _topic.Qos = topicQos;
        }

        private void InitializeDataReader()
        {
            var readerQos = qosProfile.GetDataReaderQos(TopicName);
            // The profile's reader QoS is passed through the base class's multicast setup before
            // the reader is created.
            readerQos = ConfigureMulticast(readerQos);
            _reader = DdsSubscriber.CreateDataReader(_topic, readerQos);
            // A null result is turned into a BusNetworkException with context from the manager and
            // the subscriber.
            if (_reader == null)
            {
                var ddsExceptionContext =
                    new DdsExceptionContext(BusManager.ManagerName, BusManager.DomainParticipant.DomainId, DdsSubscriber, TopicName);
                throw new BusNetworkException(ddsExceptionContext, ddsExceptionContext.GetSanitizedMessage("create_datareader"));
            }

            subscriberWrapper.RegisterDataReader(this);
        }

        /// <summary>
        /// Null or whitespace text is ignored. Handlers run synchronously on the calling thread.
        /// </summary>
        private void OnDataUpdate(string str)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    var message = JsonConvert.DeserializeObject<T>(str);
                    CommandReceived?.Invoke(this, new CommandReceivedEventArgs<T>(message));
                }
            }
            catch (JsonSerializationException exception)
            {
                BusManager.loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(exception, new[] { new KeyValuePair<string, string>("CommandText", str) }, "{0}.{1}: {2}", _logMessagePrefix, nameof(OnDataUpdate), "An error occurred while deserializing received command.");
                Task.Run(() => BusManager.RelayOnBusNetworkErrorDetected(this, new BusNetworkErrorEventArgs("An error occurred while deserializing received command.", exception)));
            }
        }

        /// <summary>
        /// The topic name is used only when the description is an Entity; otherwise "unknown topic"
        /// is logged. This only logs, and raises no error event.
        /// </summary>
        private void HandleException(DataReader<StringTopicType> reader, System.Exception exception, string errorString)
        {
            var topicDescription = reader.TopicDescription;
            var type = "unknown topic";
            if (topicDescription is Entity ddsTopic)
            {
                type = topicDescription.Name;
            }

            _busManager.loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(exception, errorString, type);
        }
    }
}
