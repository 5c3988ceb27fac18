namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    #region Usings

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using DradeZa.Calvilia.Base.Utility;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
    using Renlarex.Dds.Core.Policy;
    using Renlarex.Dds.Subscription;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    #endregion

    /// <summary>
    /// This class methods are to be used to read samples for a DataReader.
    /// </summary>
    ///
    /// <seealso cref="DataReader{T}"/>
    [CLSCompliant(false)]
    public abstract class AbstractSubscriber : IBusParticipant, IDisposable
    {
        #region Private Fields 

        /// <summary>
        /// Bus network manager this subscriber is attached to
        /// </summary>
        private readonly BusNetworkManager _busManager;

        /// <summary>
        /// QoS profile used by the subscriber
        /// </summary>
        private readonly AbstractQosProfile _qosProfile;

        /// <summary>
        /// Maximum number of samples returned by take/read calls
        /// </summary>
        private readonly int _maxSamplesPerRead;

        /// <summary>
        /// Object tracking <see cref="subscriberWrapper"/>
        /// </summary>
        private ObjectTracker<DdsSubscriber> _ddsSubscriberTracker;

        /// <summary>
        /// Flag to indicate is the object is Disposed or not
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Used to check the status of the subscriber if is enabled or not
        /// </summary>
        private bool _enabled = false;

        /// <summary>
        /// Used to check the status of the subscriber if is Initialized or not
        /// </summary>
        private bool _initialized = false;

        #endregion

        #region Public Properties 

        /// <summary>
        /// Gets the  untyped data-reader implementation. The untyped <see cref="AnyDataReader"/> 
        /// encompasses the features of all data reader and can be used in general purpose code. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// If you are using a typed DataReader, you can cast the untyped reader 
        /// (implementation) to the specific typed reader.
        /// </para>
        /// </remarks>
        public abstract Renlarex.Dds.Subscription.AnyDataReader DdsDataReaderUntyped { get; }

        /// <summary>
        /// Retrieves the Dds Topic untyped object
        /// </summary>
        public abstract Renlarex.Dds.Topics.IAnyTopic DdsTopicUntyped { get; }

        /// <summary>
        /// Get the Instance handle of the topic
        /// </summary>
        internal abstract Renlarex.Dds.Core.InstanceHandle topicInstanceHandle { get; }
        #endregion   

        #region Protected Method

        /// <summary>
        /// Gets available data values from the network-protocol buffer store into the 
        /// local cache.
        /// </summary>
        /// 
        /// <returns>A collection of samples which need to be returned</returns>
        protected internal abstract IEnumerable<CalviliaSampleInfo> TakeSamples();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the topic assigned to this subscriber
        /// </summary>
        public string TopicName { get; }

        /// <summary>
        /// Gets the name of the coherent group assigned to this subscriber. Returns null if no
        /// group is assigned
        /// </summary>
        public string CoherentGroup { get; }

        /// <summary>
        /// Gets the <see cref="Renlarex.Dds.Subscription.Subscriber" /> stored in the object tracker
        /// </summary>
        public Renlarex.Dds.Subscription.Subscriber DdsSubscriber
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(DdsSubscriber));
                return subscriberWrapper?.Subscriber;
            }
        }

        /// <summary>
        /// Gets in-place protocol LAN-network manager.
        /// </summary>
        protected BusNetworkManager BusManager
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(BusManager));
                return _busManager;
            }
        }

        /// <summary>
        /// Gets the maximum number of samples returned by take/read calls.
        /// </summary>
        protected int MaxSamplesPerRead => _maxSamplesPerRead;
        #endregion   
        
        #region Internal Properties

        /// <summary>
        /// Gets the DDS subscriber wrapper.
        /// </summary>
        internal /*[CanBeNull]*/ DdsSubscriber subscriberWrapper
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(subscriberWrapper));
                return _ddsSubscriberTracker.Object;
            }
        }

        /// <summary>
        /// QoS profile to be used by the subscriber.
        /// </summary>
        internal /*[NotNull]*/ AbstractQosProfile qosProfile
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(qosProfile));
                return _qosProfile;
            }
        }
        #endregion

        #region IBusParticipant Properties

        /// <summary>
        /// Contains the relevant information for the desired Subscriber and is used to 
        /// retrieve all the metrics.
        /// </summary>
        public SubscriberMonitoring MonitoringInfo { get; }

        /// <summary>
        /// This is the interface lock object used to differentiate between a public thread and
        /// an internal framework thread
        /// </summary>
        protected object InterfaceLock { get; } = new object();
        #endregion

        #region Constructors 

        /// <summary>
        /// Initialize a new instance of the <see cref="AbstractSubscriber"/> class. 
        /// </summary>
        ///
        /// <param name="busManager">
        /// The <see cref="BusNetworkManager"/> that is to be attached to run a bulk of operation
        /// </param>
        /// <param name="qosProfile">
        /// Accepts a <see cref="IQosProfile"/> object and assigns it with the created 
        /// particular instance of <see cref="AbstractSubscriber"/> is going to have.
        /// </param>
        /// <param name="topicName">
        /// Takes a name of the topic thats meant to be mapped with this particular instance of 
        /// Subscriber
        /// </param>
        /// <param name="coherentGroup">
        /// Specifies the category for the coherent publishers that if not null, just restricts 
        /// the collection of samples to be read by any participant, just by their Coherent 
        /// Publisher's group Id. Otherwise, the samples are read regardless of their Coherent
        /// Publisher's group Id
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        ///     <para>busManager is null.</para>
        ///     <para>-or-</para>
        ///     <para>qosProfile is null.</para>
        /// </exception>
        protected AbstractSubscriber(/*[NotNull]*/ BusNetworkManager busManager,/*[NotNull]*/ IQosProfile qosProfile,/*[NotNull]*/ string topicName,/*[CanBeNull]*/ string coherentGroup)
        {
            Guard.ArgumentNotNull(busManager, nameof(busManager));
            Guard.ArgumentNotNull(qosProfile, nameof(qosProfile));
            Guard.ArgumentNotNullOrWhiteSpace(topicName, nameof(topicName));
            // Checked before the pattern so an overlong name fails on length rather than on a
            // regex mismatch; the pattern repeats the 1 to 255 bound.
            Guard.ArgumentNotGreaterThan(topicName.Length, 255, nameof(topicName));
            // Only letters, digits, underscore, hyphen and dot are accepted, so "my.topic-1"
            // passes and "my topic" is rejected.
            Guard.ArgumentIsRegexMatch(topicName, "^[_a-zA-Z0-9\\-\\.]{1,255}$", nameof(topicName));

            // _logMessagePrefix is a static field, so it is set before any instance constructor
            // runs and can be used here.
            busManager.loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string> ("ManagerName", busManager.ManagerName),
                new KeyValuePair<string, string> ("TopicName", topicName),
            }, "{0}.Constructor", _logMessagePrefix);

            // The profile must derive from AbstractQosProfile; any other IQosProfile makes this
            // cast throw InvalidCastException.
            _qosProfile = (AbstractQosProfile)qosProfile;
            _busManager = busManager;
            TopicName = topicName;

            var dataReaderQos = _qosProfile.GetDataReaderQos(topicName);
            // Read once from the topic's reader QoS, so later profile changes are not picked up.
            // If the profile sets 32, each take or read returns at most 32 samples.
            _maxSamplesPerRead = dataReaderQos.ReaderResourceLimits.MaxSamplesPerRead;

            // A group is dropped when the QoS cannot do group presentation, so CoherentGroup stays
            // null and the subscriber is retrieved without a group.
            if (!string.IsNullOrWhiteSpace(coherentGroup) && !_qosProfile.canGroupPresentation)
            {
                busManager.loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(
                    "The QoS does not support coherent groups. Ignoring coherent parameter.");
            }
            else
            {
                // Null, empty and whitespace values reach this branch and are stored as given.
                CoherentGroup = coherentGroup;
            }

            MonitoringInfo = new SubscriberMonitoring();
        }
        #endregion

        #region IDispose interface

        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Internal Methods 

        /// <summary>
        /// Initializes the subscriber so that essential objects are assigned to it
        /// </summary>
        internal void Initialize()
        {
            lock (InterfaceLock)
            {

                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(Initialize));
                if (!_initialized)
                {
                    // Requires the constructor's profile and CoherentGroup, because
                    // DoInitialize passes both to the bus manager to get the tracker.
                    DoInitialize();
                    _initialized = true;
                }
            }
        }

        /// <summary>
        /// Deinitializes the subscriber so that essential objects are unassigned
        /// </summary>
        internal void DeInitialize()
        {
            lock (InterfaceLock)
            {
                // Skipped once disposed, which is why Dispose calls this before setting _disposed.
                if (_initialized && !_disposed)
                {
                    try
                    {
                        DoDeInitialize();
                    }
                    finally
                    {
                        // Both flags are cleared, so Enable is needed again after a new
                        // Initialize.
                        _initialized = false;
                        _enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Enables the subscriber if not enabled so that essential objects are assigned to that 
        /// and the subscriber behaves according to its QoS properties attached to that
        /// </summary>
        internal void Enable()
        {
            lock (InterfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(AbstractSubscriber), nameof(Enable));
                if (!_enabled)
                {
                    try
                    {
                        // DoEnable goes through subscriberWrapper, which reads the tracker that
                        // DoInitialize assigns, so Initialize must have run first.
                        DoEnable();
                    }
                    finally
                    {
                        _enabled = true;
                        _initialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Internal method that assigns essential objects to the instance(abstract). This works
        /// as a helper method of <see cref="AbstractSubscriber.Initialize"/> method
        /// </summary>
        protected virtual void DoInitialize()
        {
            // The tracked subscriber is chosen by QoS profile and coherent group, so readers with
            // the same pair get the same tracker.
            _ddsSubscriberTracker = _busManager.RetrieveSubscriber(qosProfile, CoherentGroup);
            // Registers this instance as a user of the tracked subscriber; DoDeInitialize
            // unregisters it.
            _ddsSubscriberTracker.RegisterUser(this);
            _initialized = true;
        }

        /// <summary>
        /// Deinitializes all the essential objects that are assigned to the instance
        /// </summary>
        protected virtual void DoDeInitialize()
        {
            // The null check covers a tracker that was never assigned because DoInitialize never
            // ran.
            _ddsSubscriberTracker?.UnregisterUser(this);
        }

        /// <summary>
        /// Enables all the essential object assigned to the instance
        /// </summary>
        protected virtual void DoEnable()
        {
            subscriberWrapper.Enable();
        }

        /// <summary>
        /// Notify samples to coherent subscriber
        /// </summary>
        /// <param name="sample"></param>
        protected internal virtual void NotifySample(CalviliaSampleInfo sample)
        { }

        #endregion

        #region Other Methods

        /// <summary>
        /// Disposes the subscriber unless it is already disposed
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/></param>
        protected virtual void Dispose(bool disposing)
        {
            // DeInitialize takes InterfaceLock again on the same thread; Monitor locks are
            // re-entrant, so this does not deadlock.
            lock (InterfaceLock)
            {
                // Will return when already disposed
                if (this._disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Must run before _disposed is set, because DeInitialize does nothing once the
                    // flag is true.
                    DeInitialize();
                }

                // Set even when disposing is false, so later calls return early and fenced members
                // fail the disposed check.
                _disposed = true;
            }
        }

        /// <summary>
        /// This is a helper method to simplify the setup of transports supporting multicast
        /// </summary>
        /// <param name="dataReaderQos">
        /// <see cref="Renlarex.Dds.Subscription.DataReaderQos"/> object that is to be configured for multicast
        /// </param>
        /// <returns>
        /// Returns a immutable clone of <see cref="Renlarex.Dds.Subscription.DataReaderQos"/> with multicast setup
        /// </returns>
        protected DataReaderQos ConfigureMulticast(DataReaderQos dataReaderQos)
        {
            Guard.ArgumentNotNull(dataReaderQos, nameof(dataReaderQos));

            // Materialized once so Count and ms[0] work on the same list without enumerating
            // again.
            var ms = BusManager.GetMulticastReceiveAddresses(qosProfile.MulticastGroup).ToList();

            //Set Multicast on the reader if the profile ask for and use the multicast address or disable the reception if not
            if (ms.Count == 0)
            {
                // Values above -1 mean the profile asked for a multicast group. With no multicast
                // transports, that request cannot be met and reception falls back to unicast.
                if (qosProfile.MulticastGroup > -1)
                {
                    BusManager.loggingManager.CalviliaFrameworkLoggingApplicationHandler.Warn(
                        "Multicast group is set but no transports support multicast. Review the transport configuration");
                }

                // Unicast kind with an empty address list turns off multicast reception for this
                // reader.
                var multicast = TransportMulticast.Default
                    .With(q =>
                    {
                        q.Kind = TransportMulticastKind.Unicast;
                    })
                    .With(q => q.Value.Clear());

                // WithMulticast returns a new QoS, so the result is assigned back to dataReaderQos
                // and returned.
                dataReaderQos = dataReaderQos.WithMulticast(multicast);
            }
            else
            {
                // Only the first address is used. With three addresses, the second and third are
                // listed in the error and ignored.
                if (ms.Count > 1)
                {
                    BusManager.loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error("A subscriber can only use one multicast receive address. Ignoring the following addresses: {0}", string.Join(", ", ms.Skip(1)));
                }

                // The single receive address goes into a fresh settings value built from the
                // defaults.
                var multicastConfig = TransportMulticastSettings.Default
                    .With(m => m.ReceiveAddress = ms[0]);

                var multicast = TransportMulticast.Default
                    .With(q =>
                    {
                        q.Kind = TransportMulticastKind.Automatic;
                    })
                    .With(q => q.Value.Clear())
                    .With(q => q.Value.Add(multicastConfig));


                dataReaderQos = dataReaderQos.WithMulticast(multicast);
            }

            return dataReaderQos;
        }
        #endregion

        #region Fields

        private static readonly string _logMessagePrefix = $"{typeof(AbstractSubscriber).Namespace}: Subscriber";
        #endregion
    }
}
