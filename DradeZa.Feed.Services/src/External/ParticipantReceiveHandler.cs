/*
 * Connects receive-side subscriptions for one topic group to the participant wrappers that a
 * transport channel manager keeps for each data transport type. Initialize must run first: it
 * fetches the type-to-wrappers map and the group's general notification stream, and the subscribe,
 * unsubscribe, repeat and observable members assert Initialized before use. Each of those calls
 * looks up the wrappers for a type and returns a subscriber-not-exists result when the type is
 * absent. Otherwise it applies one operation to every wrapper through MultiOperation and returns
 * the combined result. Updates and the two observable properties expose the same traffic as Rx
 * streams instead of callbacks.
 */
namespace DradeZa.Feed.Services.External
{
    using DradeZa.Feed.Infrastructure.Interfaces;
    using System;
    using System.Collections.Generic;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using System.Linq;
    using System.Reactive.Linq;
    using DradeZa.Feed.Services.Internal;
    using DradeZa.Feed.Services.Internal.DataObserving;
    using DradeZa.Feed.Infrastructure;
    using DradeZa.Feed.Services.Extensions;
    using DradeZa.Feed.Infrastructure.Models;
    using Ensure = EnsureThat.Ensure;

    internal class ParticipantReceiveHandler : IInternalReceiveHandler
    {
        private readonly ITransportChannelManager _transportChannelManager;

        /// <summary>
        /// Keyed by data transport type and assigned only in Initialize. Before that it is null, so
        /// a lookup would dereference null, which is why callers assert Initialized first.
        /// </summary>
        private IDictionary<Type, IList<IInternalParticipantWrapper>> _availableTopics;
        private string _topicGroupName;
        private ParticipantType _participantType;
        /// <summary>
        /// Built once per Initialize over the group's general notification stream.
        /// DataInstanceUpdateObservable hands out this same instance on every read.
        /// </summary>
        private PerformanceObservable<DataTransportReceivedEventArgs> _performanceObservable;

        #region constructor

        #region Public

        public ParticipantReceiveHandler(ITransportChannelManager transportChannelManager)
        {

            Ensure.That(transportChannelManager, "transportChannelManager").IsNotNull();

            this._transportChannelManager = transportChannelManager;
        }

        #endregion constructor

        #region Public

        /// <summary>
        /// Calling this again replaces the map, group name and performance observable with those of
        /// the new group. The event accessors then use the new group name. Only null is rejected
        /// for the group name, so an empty string passes.
        /// </summary>
        public void Initialize(string topicGroupName, ParticipantType participantType)
        {
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();

            this._participantType = participantType;

            this._availableTopics = this._transportChannelManager.GetTransportChannels(topicGroupName);
            this._topicGroupName = topicGroupName;
            // The group name field is assigned before this line because the general notification
            // subscription and the event accessors are both keyed by it.
            this._performanceObservable = new PerformanceObservable<DataTransportReceivedEventArgs>(this._transportChannelManager.SubscribeGeneralNotification(_topicGroupName));

            // Set last, so if any earlier step throws, Initialized stays false and later calls
            // fail their Initialized assertion.
            Initialized = true;
        }

        #endregion Public

        #region Private Methods

        /// <summary>
        /// Returns null rather than an empty sequence when the type has no entry, and every caller
        /// turns null into SubscriberNotExistsErrorResult. A key with an empty list instead yields
        /// an empty sequence that goes on to MultiOperation.
        /// </summary>
        private IEnumerable<IInternalParticipantWrapper> GetInternalParticipantWrapper(Type dataTransportType)
        {
            if (!this._availableTopics.ContainsKey(dataTransportType))
            {
                return null;
            }

            return this._availableTopics[dataTransportType];
        }

        /// <summary>
        /// OfType keeps only wrappers that implement the generic interface for T. Others stored
        /// under the same key are skipped, so the result can be empty even though the key exists.
        /// </summary>
        private IEnumerable<IInternalParticipantWrapper<T>> GetInternalParticipantWrapper<T>() where T : IDataTransportType
        {
            if (!this._availableTopics.ContainsKey(typeof(T)))
            {
                return null;
            }

            return this._availableTopics[typeof(T)].OfType<IInternalParticipantWrapper<T>>();
        }

        #endregion Private Methods

        #endregion constructor

        #region IReceiveHandler Members

        public IResult Subscribe<T>(Action<T> callback, bool repeatCallbackForInitialInstances = false, bool parallel = false) where T : IDataTransportType
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = this.GetInternalParticipantWrapper<T>();

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{typeof(T).FullName}\" is not available.");
            }

            // Each wrapper receives the same callback, so one Subscribe call registers the
            // callback on every wrapper of the topic.
            var result = topicWrapers.MultiOperation(x => x.SubscribePublishCallBack(callback, parallel));

            // The repeat runs only after the subscriptions report success, and its result then
            // replaces the subscribe result. For example, a successful subscribe with the flag set
            // returns whatever Repeat(callback) returns.
            if (result.IsSuccess && repeatCallbackForInitialInstances)
            {
                return Repeat(callback);
            }
            return result;
        }

        /// <summary>
        /// Unlike the generic overload, this one forwards an ignoreOwnMessage flag to each wrapper
        /// and takes a ReceiveDelegate instead of a typed action.
        /// </summary>
        public IResult Subscribe(Type transportType, ReceiveDelegate callback, bool repeatCallbackForInitialInstances = false, bool ignoreOwnMessage = false, bool parallel = false)
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = GetInternalParticipantWrapper(transportType);

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{transportType.FullName}\" is not available.");
            }

            var result = topicWrapers.MultiOperation(x => x.SubscribePublishCallBack(callback, ignoreOwnMessage, parallel));

            if (result.IsSuccess && repeatCallbackForInitialInstances)
            {
                return Repeat(transportType, callback);
            }

            return result;
        }

        public IResult Unsubscribe<T>(Action<T> callback) where T : IDataTransportType
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = this.GetInternalParticipantWrapper<T>();

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{typeof(T).FullName}\" is not available.");
            }

            // Applies the removal to every wrapper for the type, mirroring Subscribe, which
            // registered the callback on all of them.
            return topicWrapers.MultiOperation(x => x.UnsubscribePublishCallBack(callback));
        }

        public IResult Unsubscribe(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = GetInternalParticipantWrapper(transportType);

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{transportType.FullName}\" is not available.");
            }

            return topicWrapers.MultiOperation(x => x.UnsubscribePublishCallBack(callback));
        }

        /// <summary>
        /// A missing topic is reported as an observable that errors on subscription rather than as
        /// an IResult, unlike the other members.
        /// </summary>
        public IObservable<T> Updates<T>(bool repeatCallbackForInitialInstances = false) where T : IDataTransportType
        {
            Ensure.That(this.Initialized).Is(true);


            // ToList materialises the filtered wrappers, so Merge and StartWith both work from the
            // same fixed list instead of enumerating the dictionary entry twice.
            var topicWrapers = this.GetInternalParticipantWrapper<T>()?.ToList();

            if (topicWrapers == null)
            {
                return System.Reactive.Linq.Observable.Throw<T>(new InvalidOperationException($"The given topic \"{typeof(T).FullName}\" is not available."));
            }

            var result = System.Reactive.Linq.Observable.Merge(topicWrapers.Select(x => x.UpdateObservable));

            if (repeatCallbackForInitialInstances)
            {
                // The current instances from each wrapper are emitted ahead of the merged live
                // updates, so a subscriber sees existing state before changes.
                result = result.StartWith(topicWrapers.SelectMany(x => x.GetInstances()));
            }

            return result;
        }

        public IResult Repeat<T>() where T : IDataTransportType
        {
            Ensure.That(this.Initialized).Is(true);


            var topicWrapers = this.GetInternalParticipantWrapper<T>();


            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{typeof(T).FullName}\" is not available.");
            }

            // Calls RefireReceive with no callback on each wrapper. The callback overloads below
            // pass the given callback to RefireReceive instead.
            return topicWrapers.MultiOperation(x => x.RefireReceive());
        }

        public IResult Repeat<T>(Action<T> callback) where T : IDataTransportType
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = this.GetInternalParticipantWrapper<T>();

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{typeof(T).FullName}\" is not available.");
            }

            return topicWrapers.MultiOperation(x => x.RefireReceive(callback));
        }

        public IResult Repeat(Type transportType)
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();

            var topicWrapers = this.GetInternalParticipantWrapper(transportType);


            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{transportType.FullName}\" is not available.");
            }

            return topicWrapers.MultiOperation(x => x.RefireReceive());
        }

        public IResult Repeat(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(this.Initialized).Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();
            Ensure.That(callback, "callback").IsNotNull();

            var topicWrapers = this.GetInternalParticipantWrapper(transportType);

            if (topicWrapers == null)
            {
                return new DradeZa.Feed.Infrastructure.ResultTypes.SubscriberNotExistsErrorResult($"The given topic \"{transportType.FullName}\" is not available.");
            }

            return topicWrapers.MultiOperation(x => x.RefireReceive(callback));
        }

        #endregion IReceiveHandler Members

        #region IInitializeable Members

        public bool Initialized { get; private set; }

        #endregion IInitializeable Members

        #region IInternalReceiveHandler Members

        /// <summary>
        /// The add and remove accessors forward straight to the manager under the stored group
        /// name. They have no Initialized check, so before Initialize they pass a null group name.
        /// </summary>
        internal event EventHandler<DataTransportReceivedEventArgs> DataInstanceReceived
        {
            add
            {
                // Registration is keyed by group name, not by this instance. A handler added
                // through one group must be removed while the same group name is stored, or the
                // removal targets another group.
                this._transportChannelManager.RegisterGeneralReceiveDelegate(_topicGroupName, value);
            }

            remove
            {
                this._transportChannelManager.UnRegisterGeneralReceiveDelegate(_topicGroupName, value);
            }
        }

        public IObservable<DataTransportReceivedEventArgs> DataInstanceReceivedObservable 
        {
            get
            {
                Ensure.That(Initialized).Is(true);


                // Each read builds a new cold observable. Registration with the manager happens
                // only when it is subscribed, and disposing the subscription runs the remove
                // accessor. The conversion lambda drops the sender and passes only the event args
                // on.
                return Observable.FromEvent<EventHandler<DataTransportReceivedEventArgs>, DataTransportReceivedEventArgs>(
                    handler => (sender, e) => handler(e),
                    handler => DataInstanceReceived += handler,
                    handler => DataInstanceReceived -= handler);
            }
        }

        public IPerformanceObservable<DataTransportReceivedEventArgs> DataInstanceUpdateObservable 
        { 
            get 
            {
                // The assertion guards against returning the null field that exists before
                // Initialize has assigned the observable.
                Ensure.That(Initialized).Is(true);

                return this._performanceObservable;
            }
        }

        #endregion IInternalReceiveHandler Members

        
    }
}
