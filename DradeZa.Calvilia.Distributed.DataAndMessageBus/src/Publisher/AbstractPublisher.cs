using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    using Publisher = Renlarex.Dds.Publication.Publisher;

    /// <summary>
    /// Used to encapsulate RENLAREX Connext DDS command Publisher<br />
    /// Polymorphic class used to access DDS Publisher specialisations.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class AbstractPublisher : IBusParticipant, IDisposable
    {
        /// <summary>
        /// Example value: "DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher: Publisher".
        /// </summary>
        private static readonly string _logMessagePrefix = typeof(AbstractPublisher).Namespace + ": Publisher";

        private readonly BusNetworkManager _busManager;
        private readonly AbstractQosProfile _qosProfile;

        private bool _enabled;
        private bool _disposed;
        private bool _initialized;

        /// <summary>
        /// Either a publisher created by this instance or one shared through the coherent group
        /// tracker. Which of the two decides how it is released in DoDeInitialize.
        /// </summary>
        private Publisher _ddsPublisher;

        /// <summary>
        /// Stays null unless a coherent group is in use, which is why DoDeInitialize reaches it
        /// with "?.".
        /// </summary>
        private ObjectTracker<Publisher> _ddsCoherentPublisherTracker;

        #region Constructors and Destructors

        /// <summary>
        /// Constructor for AbstractPublisher.
        /// </summary>
        /// <param name="busManager">Container of all DDS entities.</param>
        /// <param name="qosProfile">Owner of the QoS policy of all DDS entities.</param>
        /// <param name="topicName">The name of the topic for which the writer writes samples.</param>
        /// <param name="coherentGroup">Coherent Access Group to use, can be null.</param>
        protected AbstractPublisher(BusNetworkManager busManager,
                                    IQosProfile qosProfile,
                                    string topicName,
                                    string coherentGroup)
        {
            Guard.ArgumentNotNull(busManager, nameof(busManager));
            Guard.ArgumentNotNull(qosProfile, nameof(qosProfile));
            // Rejects null, empty and whitespace-only names before the length and pattern checks
            // use topicName.
            Guard.ArgumentNotNullOrWhiteSpace(topicName, nameof(topicName));
            Guard.ArgumentNotGreaterThan(topicName.Length, 255, nameof(topicName));
            // Allows 1 to 255 characters drawn only from letters, digits, '_', '-' and '.'. For
            // example "Timing.Lap_1" passes and "Timing Lap" fails on the space.
            Guard.ArgumentIsRegexMatch(topicName, "^[_a-zA-Z0-9\\-\\.]{1,255}$", nameof(topicName));

            var logContents = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("ManagerName", busManager.ManagerName),
                new KeyValuePair<string, string>("TopicName", topicName)
            };
            busManager.loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(logContents, "{0}.Constructor", _logMessagePrefix);

            // Any IQosProfile implementation not derived from AbstractQosProfile fails here with
            // an InvalidCastException.
            _qosProfile = (AbstractQosProfile)qosProfile;
            _busManager = busManager;
            TopicName = topicName;
            // When the QoS cannot do group presentation, CoherentGroup stays null. The publisher
            // then falls back to a private DDS publisher.
            if (!string.IsNullOrWhiteSpace(coherentGroup) && !_qosProfile.canGroupPresentation)
            {
                busManager.loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn("The QoS does not support coherent groups. Ignoring coherent parameter.");
            }
            else
            {
                CoherentGroup = coherentGroup;
            }
            MonitoringInfo = new PublisherMonitoring();
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Topic untyped.
        /// </summary>
        public abstract IAnyTopic DdsTopicUntyped { get; }

        /// <summary>
        /// Data writer untyped.
        /// </summary>
        public abstract AnyDataWriter DdsDataWriterUntyped { get; }

        /// <summary>
        /// A handle to identify the topic.<br/>
        /// Same for all readers, writers and endpoints on the same topic.
        /// </summary>
        internal abstract InstanceHandle topicInstanceHandle { get; }

        /// <summary>
        /// Indicates if the writer needs or not to be failover capable.
        /// </summary>
        internal virtual bool needFailoverCache => false;

        /// <summary>
        /// Enables or disables messagings.
        /// </summary>
        protected bool Enabled
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(Enabled));
                return _enabled;
            }
        }

        /// <summary>
        /// Gets the topic name of the publisher.
        /// </summary>
        public string TopicName { get; }

        /// <summary>
        /// Gets the CoherentGroup of the publisher.
        /// </summary>
        [Obsolete(message: "Coherent groups are not officially supported due to the Routing restrictions and side effects that the implementation could cause on the wire. This property will be removed in the future, developers should implemented the coherency of the data at the application level.")]
        public string CoherentGroup { get; }

        /// <summary>
        /// Represents the Publisher from the DDS world.
        /// </summary>
        public Publisher DdsPublisher
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(DdsPublisher));
                Fence.CheckCallerInitialized(_initialized, nameof(DdsPublisher));

                return _ddsPublisher;
            }
        }

        /// <summary>
        /// Gets the bus manager.
        /// </summary>
        protected BusNetworkManager BusManager
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(BusManager));
                return _busManager;
            }
        }

        /// <summary>
        /// Gets the qos profile.
        /// </summary>
        protected AbstractQosProfile QosProfile
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(QosProfile));
                return _qosProfile;
            }
        }

        /// <summary>
        /// Gets the monitoring information.
        /// </summary>
        public PublisherMonitoring MonitoringInfo { get; }

        /// <summary>
        /// Lock object guarding the state transitions of the publisher.
        /// </summary>
        internal object interfaceLock { get; } = new object();
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Initializes the publisher.
        /// </summary>
        internal void Initialize()
        {
            // Every state transition takes this lock, so Initialize, Enable, Disable, DeInitialize
            // and Dispose never interleave on one instance.
            lock (interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(Initialize));

                if (_initialized)
                {
                    return;
                }

                DoInitialize();
                _initialized = true;
            }
        }

        /// <summary>
        /// Enables the publisher.
        /// </summary>
        internal void Enable()
        {
            lock (interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(Enable));

                // Enabling before Initialize is silently ignored rather than rejected.
                if (!_initialized || _enabled)
                {
                    return;
                }

                try
                {
                    DoEnable();
                }
                finally
                {
                    _enabled = true;
                }
            }
        }

        /// <summary>
        /// Disables the publisher.
        /// </summary>
        internal void Disable()
        {
            lock (interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractPublisher), nameof(Disable));
                // Only the flag changes. The DDS publisher itself is neither disabled nor deleted.
                _enabled = false;
            }
        }

        /// <summary>
        /// De initializes the publisher.
        /// </summary>
        internal void DeInitialize()
        {
            lock (interfaceLock)
            {
                // DeInitialize has no disposed fence. After Dispose it returns quietly instead of
                // throwing.
                if (!_initialized || _disposed)
                {
                    return;
                }

                try
                {
                    DoDeInitialize();
                }
                finally
                {
                    _enabled = false;
                    _initialized = false;
                }
            }
        }

        /// <summary>
        /// Initializes the publisher.
        /// </summary>
        protected virtual void DoInitialize()
        {
            if (IsCoherentGroupEnabled())
            {
                RegisterCoherentDdsPublisher();
            }
            else
            {
                _ddsPublisher = CreateDdsPublisher();
            }

            _initialized = true; // Mark as initialized
        }

        private void RegisterCoherentDdsPublisher()
        {
            // CreateDdsPublisher is handed over as a delegate rather than called here.
            _ddsCoherentPublisherTracker = _busManager.RetrieveCoherentPublisher(CoherentGroup, CreateDdsPublisher);
            // The returned publisher is shared with other members of the group. It must be
            // released through UnregisterUser, never deleted directly.
            _ddsPublisher = _ddsCoherentPublisherTracker.RegisterUser(this);
        }

        private Publisher CreateDdsPublisher()
        {
            var publisherQos = _qosProfile.GetPublisherQos();

            // Add a partition, if defined
            // This is done here and not in each <Entity Qos Profile> because partitions are defined in the domain
            // and not in each topic, and we do not want every defined qos profile to replicate the partition
            // information.
            if (_busManager.BusPartitions.Count > 0)
            {
                // Clearing first replaces whatever partitions the profile carried, so the
                // publisher sits in exactly the bus partitions.
                var partitionQos = publisherQos.Partition
                                               .With(b => b.Clear())
                                               .With(b => b.AddRange(_busManager.BusPartitions));
                publisherQos = publisherQos.WithPartition(partitionQos);
            }

            var ddsPublisher = _busManager.DomainParticipant.CreatePublisher(publisherQos);

            // Creation failure comes back as null and is turned into a BusNetworkException, so
            // callers never receive a null publisher.
            if (ddsPublisher == null)
            {
                var exceptionContext = new DdsExceptionContext(
                                                               BusManager.ManagerName,
                                                               BusManager.DomainParticipant.DomainId,
                                                               BusManager.DomainParticipant,
                                                               TopicName);

                throw new BusNetworkException(exceptionContext, exceptionContext.GetSanitizedMessage("create_publisher"));
            }

            return ddsPublisher;
        }

        /// <summary>
        /// Enables the publisher.
        /// </summary>
        protected virtual void DoEnable()
        {
            // Any DDS exception from Enable is rethrown wrapped with the manager, publisher and
            // topic for context.
            BusManager.exceptionHandler.WrapAndRethrowDdsExceptions(
                                                                    "enable",
                                                                    BusManager,
                                                                    _ddsPublisher,
                                                                    TopicName,
                                                                    () => _ddsPublisher.Enable());
        }

        /// <summary>
        /// De initializes the publisher.
        /// </summary>
        protected virtual void DoDeInitialize()
        {
            // This must mirror DoInitialize. A shared publisher is only unregistered from its
            // tracker, while a private one is deleted through the bus manager.
            if (IsCoherentGroupEnabled())
            {
                _ddsCoherentPublisherTracker?.UnregisterUser(this);
            }
            else
            {
                _busManager.DeletePublisher(_ddsPublisher, null);
            }
        }

        /// <summary>
        /// Dispose method of the interface IDisposable.
        /// </summary>
        /// <param name="disposing">Indicate that all objects are beeing disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            lock (interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                // With disposing false, nothing is released and the instance is only marked
                // disposed.
                if (disposing)
                {
                    // DeInitialize takes interfaceLock again. The lock is re-entrant on the same
                    // thread, so this does not deadlock. It must run before _disposed is set,
                    // because DeInitialize returns early once _disposed is true.
                    DeInitialize();
                }

                _disposed = true;
            }
        }

        private bool IsCoherentGroupEnabled()
        {
            // Null, empty and whitespace-only group names all mean no coherent group.
            return !string.IsNullOrWhiteSpace(CoherentGroup);
        }

        /// <summary>
        /// Dispose method of the interface IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
