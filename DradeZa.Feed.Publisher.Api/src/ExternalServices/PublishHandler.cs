/*
 * Routes published and removed transport messages to callbacks registered per message type. It
 * also publishes updates built from instances already known to a topic group. Initialize must run
 * first: it loads the group's channels from the transport channel manager into _availableTopics,
 * sets Initialized and registers the instance as hub manager, and most entry points then check
 * Initialized. Subscribe and SubscribeRemove calls fill two type-keyed callback lists under one
 * lock, and Publish and Remove look up the list for the message's type and run every callback on a
 * snapshot. AddOrUpdate and Update find the known instance through a reflected key filter, apply a
 * delegate to it and send it through the same publish path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EnsureThat;

using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Services.Internal.CallbackWrappers;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    /// <summary>
    /// The publish and remove members of IPublishHandler are explicit implementations, so they are
    /// reachable only through that interface, while AddOrUpdate, Update and HasPublisher are public
    /// on the class.
    /// </summary>
    internal class PublishHandler : IPublishHandler, IInternalHubManager
    {
        private readonly DradeZa.Calvilia.Base.Logging.Interface.ILoggingApplicationHandler _loggingApplicationHandler;

        private readonly IPublisherTransportChannelManager _transportChannelManager;

        /// <summary>
        /// Guards both subscriber dictionaries and the callback lists inside them, in the subscribe
        /// paths as well as in the publish and remove lookups.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Maps a transport type to the callbacks run on publish. An entry is never removed once
        /// created, so the key existing does not mean any callback is still attached.
        /// </summary>
        private readonly IDictionary<Type, IList<ICallbackWrapper>> _publishSubscribers = new Dictionary<Type, IList<ICallbackWrapper>>();

        /// <summary>
        /// Same layout as _publishSubscribers, but consulted only by the Remove paths.
        /// </summary>
        private readonly IDictionary<Type, IList<ICallbackWrapper>> _removeSubscribers = new Dictionary<Type, IList<ICallbackWrapper>>();

        /// <summary>
        /// Per-type predicates that say whether a sample differs from what is on the bus; consulted
        /// only when a publish is called with onlyIfChanged true.
        /// </summary>
        private readonly IDictionary<Type, Func<IDataTransportType, bool>> _hasChangesHandles = new Dictionary<Type, Func<IDataTransportType, bool>>();

        public PublishHandler(DradeZa.Calvilia.Base.Logging.Interface.ILoggingApplicationHandler loggingApplicationHandler, IPublisherTransportChannelManager transportChannelManager)
        {
            EnsureArg.IsNotNull(loggingApplicationHandler, nameof(loggingApplicationHandler));
            EnsureArg.IsNotNull(transportChannelManager, nameof(transportChannelManager));

            _loggingApplicationHandler = loggingApplicationHandler;
            _transportChannelManager = transportChannelManager;
        }

        /// <summary>
        /// Single-argument overloads pass onlyIfChanged false, so no change check runs and the
        /// message always goes to the callbacks.
        /// </summary>
        IResult<T> IPublishHandler.Publish<T>(T message)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return PublishMessage(message, false);
        }

        IResult<T> IPublishHandler.Publish<T>(T message, bool onlyIfChanged)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return PublishMessage(message, onlyIfChanged);
        }

        /// <summary>
        /// Non-generic overloads key the lookup on message.GetType(), while generic ones use
        /// typeof(T); a message published with T set to a base or interface type only reaches
        /// callbacks registered under that declared type.
        /// </summary>
        IResult IPublishHandler.Publish(IDataTransportType message)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return this.PublishMessage(message, false);
        }

        IResult IPublishHandler.Publish(IDataTransportType message, bool onlyIfChanged)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return this.PublishMessage(message, onlyIfChanged);
        }

        IResult<T> IPublishHandler.Remove<T>(T message)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return RemoveMessage(message);
        }

        IResult IPublishHandler.Remove(IDataTransportType message)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return this.RemoveMessage(message);
        }

        /// <summary>
        /// Reports not registered only when no entry exists for the type; an entry whose list was
        /// emptied by unsubscribing runs no callbacks and returns success.
        /// </summary>
        private IResult RemoveMessage(IDataTransportType message)
        {
            var transportType = message.GetType();

            try
            {
                IList<ICallbackWrapper> messageActions;

                lock (_syncRoot)
                {
                    if (!_removeSubscribers.ContainsKey(transportType))
                    {
                        return new ErrorResult("This publisher is not registered");
                    }

                    messageActions = _removeSubscribers[transportType];
                }

                var collectResult = this.InvokeActions(messageActions, message);

                return collectResult;
            }
            catch (Exception exception)
            {
                // Exceptions escaping the lookup or the invocation are logged with the type's full
                // name and returned as an ErrorResult holding just the exception message.
                _loggingApplicationHandler.Error(exception, $"Error while deleting item of type \"{transportType.FullName}\" from the STF.");
                return new ErrorResult(exception.Message);
            }
        }

        private IResult<T> RemoveMessage<T>(T message) where T : IDataTransportType
        {
            var transportType = typeof(T);

            try
            {
                IList<ICallbackWrapper> messageActions;
                lock (_syncRoot)
                {
                    messageActions = _removeSubscribers.GetOrDefault(transportType);

                    // Unlike the non-generic path, an entry left empty by unsubscribing also
                    // counts as not registered here and yields PublisherNotExistsErrorResult.
                    if (messageActions is null || !messageActions.Any())
                    {
                        return new PublisherNotExistsErrorResult<T>("This publisher is not registered");
                    }
                }

                var collectResult = this.InvokeActions(messageActions, message);

                if (collectResult.IsSuccess)
                {
                    return new SuccessResult<T>(message);
                }

                // Wraps the collected failure, which carries the message of the last callback that
                // threw.
                return new ErrorResult<T>(collectResult);
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception, $"Error while deleting item of type \"{transportType.FullName}\" from the STF.");
                return new ErrorResult<T>(exception.Message);
            }
        }

        /// <summary>
        /// Without a registered predicate the sample counts as changed, so onlyIfChanged falls back
        /// to an unconditional publish plus a warning.
        /// </summary>
        private bool SampleContainsChanges(Type transportType, IDataTransportType sample)
        {
            if (!_hasChangesHandles.TryGetValue(transportType, out var handle))
            {
                _loggingApplicationHandler.Warn("There is no SampleComparer function assigned to the transport type " +
                                                $"{transportType.FullName} so the sample can not be checked for changes compared to the bus and will be send even if there is no change!!!");
                return true;
            }

            return handle(sample);
        }

        private IResult PublishMessage(IDataTransportType message, bool onlyIfChanged)
        {
            var transportType = message.GetType();

            // The change check runs before the try block, so an exception from a change predicate
            // reaches the caller instead of becoming an ErrorResult. An unchanged sample returns
            // success without invoking any callback.
            if (onlyIfChanged && !SampleContainsChanges(transportType, message))
            {
                return new SuccessResult();
            }

            try
            {
                IList<ICallbackWrapper> messageActions;

                lock (_syncRoot)
                {
                    if (!_publishSubscribers.ContainsKey(transportType))
                    {
                        return new ErrorResult("This publisher is not registered");
                    }

                    messageActions = _publishSubscribers[transportType];
                }

                var collectResult = this.InvokeActions(messageActions, message);

                return collectResult;
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception, $"Error while publish item of type \"{transportType.FullName}\" to the STF.");
                return new ErrorResult(exception.Message);
            }
        }

        /// <summary>
        /// Same flow as the non-generic version, except that an empty list is treated as
        /// unregistered and success wraps the original message.
        /// </summary>
        private IResult<T> PublishMessage<T>(T message, bool onlyIfChanged) where T : IDataTransportType
        {
            var transportType = typeof(T);

            if (onlyIfChanged && !SampleContainsChanges(transportType, message))
            {
                return new SuccessResult<T>(message);
            }

            try
            {

                IList<ICallbackWrapper> messageActions;

                lock (_syncRoot)
                {
                    messageActions = _publishSubscribers.GetOrDefault(transportType);

                    if (messageActions is null || !messageActions.Any())
                    {
                        return new PublisherNotExistsErrorResult<T>("This publisher is not registered");
                    }
                }

                var collectResult = this.InvokeActions(messageActions, message);

                if (collectResult.IsSuccess)
                {
                    return new SuccessResult<T>(message);
                }

                return new ErrorResult<T>(collectResult);
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception, $"Error while publish item of type \"{transportType.FullName}\" to the STF.");
                return new ErrorResult<T>(exception.Message);
            }
        }

        public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate)
            where TMessage : class, IDataTransportType
        {
            return this.AddOrUpdate(message, updateDelegate, false);
        }

        /// <summary>
        /// If an instance is already known for the message's key, updateDelegate is applied to that
        /// instance and it is published in place of the argument. If none is known, the argument is
        /// published as given and updateDelegate is never called.
        /// </summary>
        public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged)
            where TMessage : class, IDataTransportType
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var keyFilter = MapToKeyFilter(message);

            if (keyFilter == null)
            {
               return new ErrorResult<TMessage>($"Transport type \"{message.GetType().FullName}\" has no corresponding key filter type.");
            }

            // A type missing from the group gives null here, so cached is null and the message is
            // published as new; a stored wrapper of another generic type makes this direct cast
            // throw InvalidCastException.
            var knownTopic = (IInternalParticipantWrapper<TMessage>) _availableTopics.GetOrDefault(typeof(TMessage));

            var cached = knownTopic?.GetInstance(keyFilter);

            if (cached == null)
            {
                return this.PublishMessage(message, onlyIfChanged);
            }

            updateDelegate(cached);
            return this.PublishMessage(cached, onlyIfChanged);
        }

        public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate)
            where TMessage : class, IDataTransportType

        {
            return this.Update<TMessage>(message, updateDelegate, false);

        }
        /// <summary>
        /// Same lookup as AddOrUpdate, but it refuses to create: when no known instance matches the
        /// key filter it returns an error instead of publishing.
        /// </summary>
        public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var messageIdFilter = MapToKeyFilter(message);

            if (messageIdFilter == null)
            {
                return new ErrorResult<TMessage>($"Transport type \"{message.GetType().FullName}\" has no corresponding key filter type."); 
            }

            var knownTopic = (IInternalParticipantWrapper<TMessage>)_availableTopics.GetOrDefault(typeof(TMessage));

            var cached = knownTopic?.GetInstance(messageIdFilter);

            if (cached == null)
            {
                return new ErrorResult<TMessage>($"Message of type {typeof(TMessage)} with artificial id = {message.CalculateIdentifier():B} is not present on bus. Won't create them.");
            }

            updateDelegate(cached);
            return this.PublishMessage(cached, onlyIfChanged);
        }

        /// <summary>
        /// Resolves the key filter by naming convention: for a message of type Shop.Order it looks
        /// for Shop.OrderKeyFilter in the message type's assembly and constructs it with the
        /// message as the only constructor argument. Returns null when no such type exists or it
        /// does not implement ITransportTypeFilter&lt;TMessage&gt;; a type without a matching
        /// constructor makes Activator.CreateInstance throw.
        /// </summary>
        private ITransportTypeFilter<TMessage> MapToKeyFilter<TMessage>(TMessage message) where TMessage : class, IDataTransportType
        {
            EnsureArg.IsNotNull(message, nameof(message));

            var keyFilterTypeName = $"{message.GetType().FullName}KeyFilter";
            var keyFilterType = message.GetType().Assembly.GetType(keyFilterTypeName);
            if (keyFilterType == null)
            {
                return null;
            }

            var instance = Activator.CreateInstance(keyFilterType, message);

            return instance as ITransportTypeFilter<TMessage>;
        }

        /// <summary>
        /// True once a publish entry exists for the exact type, including an entry whose callback
        /// list is now empty; remove subscriptions do not count.
        /// </summary>
        public bool HasPublisher(Type transportType)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            Ensure.That(transportType, nameof(transportType)).IsNotNull();
            Ensure.That(transportType, nameof(transportType)).Implements<IDataTransportType>();

            return _publishSubscribers?.Any(p => p.Key == transportType) ?? false;
        }

        /// <summary>
        /// Copies the list under the lock and invokes outside it, so a callback can subscribe or
        /// unsubscribe without altering the collection being enumerated. Every callback runs even
        /// after one throws, and only the last failure is kept. Example: with callbacks A, B and C
        /// where B and C throw, the result carries C's message; if none throws, including for an
        /// empty list, a new SuccessResult is returned.
        /// </summary>
        private IResult InvokeActions(IList<ICallbackWrapper> messageActions, IDataTransportType message)
        {
            IResult errorResult = null;
            ICallbackWrapper[] snapshot;
            lock (_syncRoot)
            {
                snapshot = messageActions.ToArray();
            }

            foreach (var publisher in snapshot)
            {
                try
                {
                    publisher.Invoke(message);
                }
                catch (Exception exception)
                {
                    errorResult = new ErrorResult(exception.Message);
                }
            }

            return errorResult ?? new SuccessResult();
        }

        /// <summary>
        /// Creates the type's list on first use. It then adds a wrapper unless a generic wrapper
        /// for the same T already holds a delegate equal under ==, so repeated subscription of that
        /// callback leaves a single entry.
        /// </summary>
        void IInternalHubManager.Subscribe<T>(Action<T> callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var transportType = typeof(T);

            lock (_syncRoot)
            {
                if (!_publishSubscribers.ContainsKey(transportType))
                {
                    _publishSubscribers.Add(transportType, new List<ICallbackWrapper>());
                }

                var callbacks = _publishSubscribers[transportType].OfType<IGenericCallbackWrapper<T>>();

                if (callbacks.All(x => x.GenericCallbackDelegate != callback))
                {
                    _publishSubscribers[transportType].Add(new GenericCallbackWrapper<T>(callback));
                }
            }
        }

        /// <summary>
        /// Removes only the first matching wrapper and keeps the type's entry even when its list
        /// becomes empty; an unknown type is a no-op.
        /// </summary>
        void IInternalHubManager.Unsubscribe<T>(Action<T> callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var transportType = typeof(T);
            lock (_syncRoot)
            {
                if (!_publishSubscribers.ContainsKey(transportType)) return;

                var collections = _publishSubscribers[transportType].OfType<IGenericCallbackWrapper<T>>();

                var current = collections.FirstOrDefault(x => x.GenericCallbackDelegate == callback);
                if (current != null)
                {
                    _publishSubscribers[transportType].Remove(current);
                }
            }
        }

        /// <summary>
        /// Typed and untyped subscriptions share one list but are deduplicated separately: only
        /// IGeneralCallbackWrapper entries are compared here, so a typed and an untyped
        /// subscription for the same type both run on publish.
        /// </summary>
        void IInternalHubManager.Subscribe(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                if (!_publishSubscribers.ContainsKey(transportType))
                {
                    _publishSubscribers.Add(transportType, new List<ICallbackWrapper>());
                }

                var callbacks = _publishSubscribers[transportType].OfType<IGeneralCallbackWrapper>();

                if (callbacks.All(x => x.GeneralCallbackDelegate != callback))
                {
                    _publishSubscribers[transportType].Add(new GeneralCallbackWrapper(callback));
                }
            }
        }

        void IInternalHubManager.Unsubscribe(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                if (!_publishSubscribers.ContainsKey(transportType)) return;

                var callbacks = _publishSubscribers[transportType].OfType<IGeneralCallbackWrapper>();

                var current = callbacks.FirstOrDefault(x => x.GeneralCallbackDelegate == callback);
                if (current != null)
                {
                    _publishSubscribers[transportType].Remove(current);
                }
            }
        }

        /// <summary>
        /// Mirrors Subscribe&lt;T&gt; on the remove list, which only the Remove paths read.
        /// </summary>
        void IInternalHubManager.SubscribeRemove<T>(Action<T> callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var transportType = typeof(T);

            lock (_syncRoot)
            {
                if (!_removeSubscribers.ContainsKey(transportType))
                {
                    _removeSubscribers.Add(transportType, new List<ICallbackWrapper>());
                }

                var callbacks = _removeSubscribers[transportType].OfType<IGenericCallbackWrapper<T>>();

                if (callbacks.All(x => x.GenericCallbackDelegate != callback))
                {
                    _removeSubscribers[transportType].Add(new GenericCallbackWrapper<T>(callback));
                }
            }
        }

        /// <summary>
        /// Mirrors Unsubscribe&lt;T&gt; on the remove list; the type's entry stays even when
        /// emptied.
        /// </summary>
        void IInternalHubManager.UnsubscribeRemove<T>(Action<T> callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            var transportType = typeof(T);
            lock (_syncRoot)
            {
                if (!_removeSubscribers.ContainsKey(transportType)) return;

                var callbacks = _removeSubscribers[transportType].OfType<IGenericCallbackWrapper<T>>();

                var current = callbacks.FirstOrDefault(x => x.GenericCallbackDelegate == callback);
                if (current != null)
                {
                    _removeSubscribers[transportType].Remove(current);
                }
            }
        }

        /// <summary>
        /// Untyped counterpart of SubscribeRemove&lt;T&gt;, deduplicating only against other
        /// general wrappers.
        /// </summary>
        void IInternalHubManager.SubscribeRemove(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                if (!_removeSubscribers.ContainsKey(transportType))
                {
                    _removeSubscribers.Add(transportType, new List<ICallbackWrapper>());
                }

                var callbacks = _removeSubscribers[transportType].OfType<IGeneralCallbackWrapper>();

                if (callbacks.All(x => x.GeneralCallbackDelegate != callback))
                {
                    _removeSubscribers[transportType].Add(new GeneralCallbackWrapper(callback));
                }
            }
        }

        /// <summary>
        /// Untyped counterpart of UnsubscribeRemove&lt;T&gt;, removing at most one general wrapper.
        /// </summary>
        void IInternalHubManager.UnsubscribeRemove(Type transportType, ReceiveDelegate callback)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                if (!_removeSubscribers.ContainsKey(transportType)) return;

                var callbacks = _removeSubscribers[transportType].OfType<IGeneralCallbackWrapper>();

                var current = callbacks.FirstOrDefault(x => x.GeneralCallbackDelegate == callback);
                if (current != null)
                {
                    _removeSubscribers[transportType].Remove(current);
                }
            }
        }

        /// <summary>
        /// Keeps the first predicate registered for T and silently ignores later ones for the same
        /// T. It does not check Initialized, so it can be called before Initialize. The stored
        /// lambda casts the sample to T before calling the predicate.
        /// </summary>
        public void AddChangeCheck<T>(Func<T, bool> hasChanged)
        {
            if (!_hasChangesHandles.ContainsKey(typeof(T)))
            {
               _hasChangesHandles.Add(typeof(T), transport => hasChanged((T)transport));
            }
        }

        /// <summary>
        /// Must run before any guarded member. Each channel entry contributes only the first
        /// wrapper of its value collection. Calling it again rebuilds _availableTopics and
        /// registers the instance again.
        /// </summary>
        public void Initialize(string topicGroupName)
        {
            Ensure.That(topicGroupName, nameof(topicGroupName)).IsNotNull();

            var availableTypes = _transportChannelManager.GetTransportChannels(topicGroupName);
            _availableTopics = availableTypes.ToDictionary(x => x.Key, x => x.Value.First());

            // Set after _availableTopics is assigned, so a member passing the Initialized guard
            // finds the topic map filled. Set before registration, so calls into this instance
            // made during registration also pass the guards.
            this.Initialized = true;

            _transportChannelManager.RegisterHubManager(topicGroupName, this);
            _transportChannelManager.RegisterHubManager(null, this);
        }

        /// <summary>
        /// Set only by Initialize; nothing in the class resets it.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// Maps each transport type of the initialized group to one participant wrapper. It is null
        /// until Initialize runs and is read by AddOrUpdate and Update to find known instances.
        /// </summary>
        private IDictionary<Type, IInternalParticipantWrapper> _availableTopics;
    }
}
