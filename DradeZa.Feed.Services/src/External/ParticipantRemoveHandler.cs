namespace DradeZa.Feed.Services.External
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;

    using EnsureThat;

    using SimpleInjector;

    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Feed.Infrastructure.Models;
    using DradeZa.Feed.Infrastructure.ResultTypes;
    using DradeZa.Feed.Services.Extensions;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// ParticipantRemoveHandler.
    /// </summary>
    /// <seealso cref="IInternalRemoveHandler"/>
    internal class ParticipantRemoveHandler : IInternalRemoveHandler
    {
        #region Fields

        /// <summary>
        /// The _transport channel manager.
        /// </summary>
        private readonly ITransportChannelManager _transportChannelManager;

        /// <summary>
        /// The topic group name.
        /// </summary>
        private string _topicGroupName;

        /// <summary>
        /// The available topics with their internal participant wrappers.
        /// </summary>
        private IDictionary<Type, IList<IInternalParticipantWrapper>> _availableTopics;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructs a instance of the <see cref="ParticipantRemoveHandler"/> class.
        /// </summary>
        /// <param name="transportChannelManager">Transport channel manager.</param>
        public ParticipantRemoveHandler(ITransportChannelManager transportChannelManager)
        {
            // The manager is required up front because Initialize and the DataInstanceRemoved
            // accessors call it without a null check.
            Ensure.That(transportChannelManager, "transportChannelManager").IsNotNull();

            _transportChannelManager = transportChannelManager;
        }
        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Subscribes for remove event of given type.
        /// Unsubscribe <see cref="IRemoveHandler.Unsubscribe{T}"/>
        /// to unsubscribe.
        /// </summary>
        /// <typeparam name="T">Event message type.</typeparam>
        /// <param name="callback">Callback which is called, when a instance is removed.</param>
        /// <param name="parallel">Indecates if parallel execution of the callback is allowed.</param>
        /// <returns><see cref="IResult"/> with <see cref="SuccessResult"/>
        /// or <see cref="SubscriberNotExistsErrorResult"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">When callback is null.</exception>
        public IResult Subscribe<T>(Action<T> callback, bool parallel = false) where T : IDataTransportType
        {
            // Initialize must run first; before it _availableTopics is null and the lookup below
            // would throw instead of returning a result.
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(callback, "callback").IsNotNull();

            // Null means the topic group has no channel for T; an empty sequence is not null and
            // would pass this check.
            var transportChannelWrapper = GetInternalParticipantWrapper<T>();

            if (transportChannelWrapper == null)
            {
                return new SubscriberNotExistsErrorResult("The given topic \"" + typeof(T).FullName + "\" is not available.");
            }

            // The callback is registered on every participant wrapper of the topic, so one removal
            // seen by several wrappers can reach it more than once.
            return transportChannelWrapper.MultiOperation(x => x.SubscribeRemoveCallBack(callback, parallel));
        }

        /// <summary>
        /// Subscribes for remove event of given type (non-static typed access).
        /// Unsubscribe <see cref="IRemoveHandler.Unsubscribe(Type, ReceiveDelegate)"/>
        /// to unsubscribe.
        /// </summary>
        /// <param name="transportType">Event message type.</param>
        /// <param name="callback">
        /// Callback which is called, when a instance has been removed.
        /// </param>
        /// <param name="ignoreOwnMessage">Ignore events produced by same instance.</param>
        /// <param name="parallel">Indecates if parallel execution of the callback is allowed.</param>
        /// <returns><see cref="IResult"/> with <see cref="SuccessResult"/>
        /// or <see cref="SubscriberNotExistsErrorResult"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">When callback is null.</exception>
        /// <exception cref="ArgumentException">When transportType is not derived from
        /// <see cref="IDataTransportType"/>.</exception>
        public IResult Subscribe(Type transportType, ReceiveDelegate callback, bool ignoreOwnMessage = false, bool parallel = false)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();
            Ensure.That(callback, "callback").IsNotNull();

            // Unlike the generic overload, this lookup returns every wrapper for the type without
            // filtering by generic wrapper type.
            var transportChannelWrapper = GetInternalParticipantWrapper(transportType);

            if (transportChannelWrapper == null)
            {
                return new SubscriberNotExistsErrorResult("The given topic \"" + transportType.FullName + "\" is not available.");
            }

            return transportChannelWrapper.MultiOperation(x => x.SubscribeRemoveCallBack(callback, ignoreOwnMessage, parallel));
        }

        /// <summary>
        /// Returns an observable stream about removed instances.
        /// Note that the <see cref="System.IObservable{T}"/> stream is different
        /// on each call.
        /// </summary>
        /// <typeparam name="T">Event message type.</typeparam>
        /// <returns>
        /// The <see cref="System.IObservable{T}"/>.
        /// </returns>
        public IObservable<T> Removals<T>() where T : IDataTransportType
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            var transportChannels = GetInternalParticipantWrapper<T>();

            if (transportChannels == null)
            {
                // A missing topic surfaces as an error on subscription rather than a thrown
                // exception here, so callers see it in OnError.
                return Observable.Throw<T>(new InvalidOperationException("The given topic \"" + typeof(T).FullName + "\" is not available."));
            }

            // Each call builds a new merged stream over all wrappers' removal observables; with no
            // wrappers the merge completes at once without items.
            return transportChannels.Select(x => x.RemoveObservable).Merge();
        }

        /// <summary>
        /// Unsubscribes a callback.
        /// </summary>
        /// <typeparam name="T">Event message type.</typeparam>
        /// <param name="callback">Callback which is called, when a instance is removed.</param>
        /// <returns><see cref="IResult"/> with <see cref="SuccessResult"/>
        /// or <see cref="SubscriberNotExistsErrorResult"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">When callback is null.</exception>
        public IResult Unsubscribe<T>(Action<T> callback) where T : IDataTransportType
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(callback, "callback").IsNotNull();

            var transportChannelWrapper = GetInternalParticipantWrapper<T>();

            if (transportChannelWrapper == null)
            {
                return new SubscriberNotExistsErrorResult("The given topic \"" + typeof(T).FullName + "\" is not available.");
            }

            // Removal goes to every wrapper, mirroring Subscribe, so a callback added through one
            // overload must be removed through the matching one.
            return transportChannelWrapper.MultiOperation(x => x.UnsubscribeRemoveCallBack(callback));
        }

        /// <summary>
        /// Unsubscribes a callback (non-static typed access).
        /// </summary>
        /// <param name="transportType">Event message type.</param>
        /// <param name="callback">
        /// Callback which is called, when a instance has been removed.
        /// </param>
        /// <returns><see cref="IResult"/> with <see cref="SuccessResult"/>
        /// or <see cref="SubscriberNotExistsErrorResult"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">When callback is null.</exception>
        /// <exception cref="ArgumentException">When transportType is not derived from
        /// <see cref="IDataTransportType"/>.</exception>
        public IResult Unsubscribe(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();
            Ensure.That(callback, "callback").IsNotNull();

            var transportChannelWrapper = GetInternalParticipantWrapper(transportType);

            if (transportChannelWrapper == null)
            {
                return new SubscriberNotExistsErrorResult("The given topic \"" + transportType.FullName + "\" is not available.");
            }

            return transportChannelWrapper.MultiOperation(x => x.UnsubscribeRemoveCallBack(callback));
        }

        /// <summary>
        /// Can be called again; it replaces the topic group and topic map, and handlers already
        /// registered for the earlier group stay with that group.
        /// </summary>
        public void Initialize(string topicGroupName)
        {
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();

            _topicGroupName = topicGroupName;

            // The map is fetched once here, so channels added to the manager later are not seen by
            // this handler.
            _availableTopics = _transportChannelManager.GetTransportChannels(topicGroupName);
            Initialized = true;
        }
        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Add and remove forward to the manager keyed by the current group name; removing after a
        /// re-Initialize targets the new group, not the one used on add.
        /// </summary>
        internal event EventHandler<DataTransportReceivedEventArgs> DataInstanceRemoved
        {
            add
            {
                _transportChannelManager.RegisterGeneralRemoveDelegate(_topicGroupName, value);
            }
            remove
            {
                _transportChannelManager.UnRegisterGeneralRemoveDelegate(_topicGroupName, value);
            }
        }
        /// <summary>
        /// Gets the instances that have been removed.
        /// Note that the <see cref="System.IObservable{T}"/> stream is different
        /// on each call.
        /// </summary>
        public IObservable<DataTransportReceivedEventArgs> DataInstanceRemovedObservable
        {
            get
            {
                Ensure.That(Initialized, "Initialized").Is(true);
                // Each subscriber attaches its own delegate to the manager and detaches it on
                // dispose, which is why every property read yields an independent stream.
                return Observable.FromEvent<EventHandler<DataTransportReceivedEventArgs>, DataTransportReceivedEventArgs>(
                    handler => (sender, e) => handler(e), h => DataInstanceRemoved += h, h => DataInstanceRemoved -= h);
            }
        }

        public bool Initialized { get; private set; }

        /// <summary>
        /// Null signals an unknown topic; the wrappers are filtered to the typed interface so they
        /// can take an Action of T.
        /// </summary>
        private IEnumerable<IInternalParticipantWrapper<T>> GetInternalParticipantWrapper<T>() where T : IDataTransportType
        {
            if (!_availableTopics.ContainsKey(typeof(T)))
            {
                return null;
            }

            return _availableTopics[typeof(T)].OfType<IInternalParticipantWrapper<T>>();
        }

        private IEnumerable<IInternalParticipantWrapper> GetInternalParticipantWrapper(Type type)
        {
            if (!_availableTopics.ContainsKey(type))
            {
                return null;
            }

            return _availableTopics[type];
        }

        #endregion Private methods
    }
}
