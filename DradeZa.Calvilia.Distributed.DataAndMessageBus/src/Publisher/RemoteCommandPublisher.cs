/*
 * Publishes command objects of any type T as JSON strings on a string-typed DDS topic. The
 * constructor builds a remote-command QoS profile from the configured lifespan (3000 ms when
 * config is null), optionally sets a multicast group, registers with the bus manager and reads the
 * maximum string size. Publish serializes with Json.NET, rejects text longer than that size, and
 * writes only while enabled; otherwise the command is dropped without an error. DoInitialize takes
 * the topic from the shared tracker and then creates the writer, DoEnable enables the topic first,
 * and DoDeInitialize releases the writer first.
 */
using Newtonsoft.Json;
using Renlarex.Types.Builtin;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using System;
using System.Globalization;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    [CLSCompliant(false)]
    public sealed class RemoteCommandPublisher<T> : AbstractPublisher, IRemoteCommandPublisher<T>
    {
        private readonly int _maxStringLength;
        private Renlarex.Dds.Topics.Topic<StringTopicType> _topic;
        private ObjectTracker<Renlarex.Dds.Topics.IAnyTopic> _topicTracker;
        private Renlarex.Dds.Publication.DataWriter<StringTopicType> _writer;
        private bool _disposed;

        // DDS entities
        [CLSCompliant(false)]
        public override Renlarex.Dds.Publication.AnyDataWriter DdsDataWriterUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "DdsDataWriterUntyped");
                return _writer;
            }
        }

        [CLSCompliant(false)]
        public override Renlarex.Dds.Topics.IAnyTopic DdsTopicUntyped
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "DdsTopicUntyped");
                return _topic;
            }
        }

        /// <summary>
        /// Reads _topic directly without a dispose check, so it relies on DoInitialize having set
        /// the topic.
        /// </summary>
        internal override Renlarex.Dds.Core.InstanceHandle topicInstanceHandle => _topic.InstanceHandle;

        internal RemoteCommandPublisher(BusNetworkManager busManager, IRemoteCommandPublisherConfig config)
            : base(busManager, busManager?.QosParser.CreateRemoteCommandQosProfile(config?.LifespanMilliseconds ?? 3000), config?.TopicName, null)
        {
            Guard.ArgumentNotNull(config, nameof(config));

            // A value of -1 or lower leaves the profile's multicast group unchanged, while 0 or
            // more overrides it.
            if (config.MulticastGroup > -1)
            {
                QosProfile.MulticastGroup = config.MulticastGroup;
            }

            busManager.RegisterRemoteCommandPublisher(this);

            // The limit is read once here and stays fixed for the life of the publisher.
            _maxStringLength = busManager.GetMaxStringSizeFromQos();
        }

        #region IRemotCommandPublisher   
        public void Publish(T data)
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "Publish");

            Guard.ArgumentNotNull(data, nameof(data));

            // serialize with Json.NET
            var strData = JsonConvert.SerializeObject(data);

            // Compares String.Length, which counts UTF-16 characters rather than encoded bytes.
            // For example, with a limit of 255, a 256-character JSON string throws before any lock
            // is taken.
            if (strData.Length > _maxStringLength)
            {
                throw new ArgumentOutOfRangeException(nameof(data), string.Format(CultureInfo.CurrentCulture, @"Serialized command parameter exceeds maximal length of {0}", _maxStringLength));
            }

            // Serialization and the length check run outside the lock; only the Enabled check and
            // the write are locked. A publisher that is not enabled drops the command.
            lock (interfaceLock)
            {
                if (Enabled)
                {
                    BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("write", BusManager, _writer, TopicName, () =>
                    {
                        _writer.Write(strData);
                    });
                }
            }
        }
        #endregion

        protected override void DoInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "DoInitialize");

            // Should be first. Must not override QoS changes.
            base.DoInitialize();

            // The topic is shared by name through the tracker, and RegisterUser pairs with
            // UnregisterUser in DoDeInitialize.
            _topicTracker = BusManager.RetrieveTopic(TopicName, typeof(StringTopicType));
            _topicTracker.RegisterUser(this);
            _topic = _topicTracker.Object as Renlarex.Dds.Topics.Topic<StringTopicType>;

            // QoS is set only on a topic that is neither disposed nor already enabled, so an
            // enabled shared topic keeps its current QoS.
            if (!_topic.Disposed && !_topic.Enabled)
            {
                Renlarex.Dds.Topics.TopicQos topicQos = QosProfile.GetTopicQos(TopicName);
                _topic.Qos = topicQos;
            }

            // A null writer is turned into a BusNetworkException carrying the manager name, domain
            // id, DDS publisher and topic name.
            _writer = DdsPublisher.CreateDataWriter(_topic, QosProfile.GetDataWriterQos(TopicName));
            if (_writer == null)
            {
                var exceptionContext = new DdsExceptionContext(BusManager.ManagerName, BusManager.DomainParticipant.DomainId, DdsPublisher, TopicName);
                throw new BusNetworkException(exceptionContext, exceptionContext.GetSanitizedMessage("create_datawriter"));
            }
        }

        protected override void DoEnable()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "DoEnable");

            base.DoEnable(); // Must be first!

            // The topic is enabled before the writer bound to it.
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("enable", BusManager, _topic, TopicName, () =>
                _topic.Enable()); // _topic has been initialized in DoInitialize
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("enable", BusManager, _writer, TopicName, () =>
                _writer.Enable());
        }

        protected override void DoDeInitialize()
        {
            Fence.CheckCallerNotDisposed(_disposed, "RemoteCommandPublisher", "DoDeInitialize");

            var writer = _writer;
            // The field is cleared before disposing, so the publisher no longer holds the writer
            // even if Dispose throws.
            _writer = null;

            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("delete", BusManager, writer, TopicName, () => writer.Dispose());
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions("delete", BusManager, _topic, TopicName, () =>
            {
                _topicTracker.UnregisterUser(this);
                _topic = null;
            }); // topic is last so that all errors from other DDS entities are known...

            base.DoDeInitialize(); // Must be last!
        }

        /// <summary>
        /// Runs its work once. On an explicit dispose, it removes itself from the manager and
        /// de-initializes before setting _disposed, so the dispose checks in DoDeInitialize still
        /// pass. base.Dispose runs in the finally block either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (interfaceLock)
                {
                    if (_disposed)
                    {
                        return;
                    }

                    if (disposing)
                    {
                        BusManager.InternalDeleteRemoteCommandPublisher(this);

                        DeInitialize();
                    }

                    _disposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
