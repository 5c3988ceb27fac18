/*
 * Answers predicate queries over the data instances of each transport type and tracks
 * subscriptions that keep those query results under observation. A query finds or creates an index
 * specification for its type, then an indexed set built on a shared observed sample list. That
 * list is seeded from the data handler and fed by the receive and remove observables. With a
 * subscription key, the query goes through that subscription's data observer so the result stays
 * observed; without one it is a one-time lookup. Initialize must run before the public members,
 * which all but one check the Initialized flag, and a remote reset or Reinit drops every observer
 * and cached list.
 */
namespace DradeZa.Feed.Services.External {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Reflection;

    using EnsureThat;

    using DradeZa.Feed.Infrastructure.Exceptions;
    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
    using DradeZa.Feed.Infrastructure.Models;
    using DradeZa.Feed.Infrastructure.Models.RemoteAdmin;
    using DradeZa.Feed.Services.Internal.DataObserving;
    using DradeZa.Feed.Services.Internal.IndexedLinq;
    using DradeZa.Calvilia.Base.Logging.Interface;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    using ILoggingApplicationHandler = DradeZa.Calvilia.Base.Logging.Interface.ILoggingApplicationHandler;
    using IDataTransportType = DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType;
    using System.Collections;
    /// <summary>
    /// Its only state is the per-type and per-key dictionaries below, which are concurrent so
    /// queries, index changes and subscription calls can come from different threads.
    /// </summary>
    public class ParticipantQueryHandler : IInternalQueryHandler, IQueryHandler, IInitializable {
        private readonly IExecutionPlanBuilder _executionPlanBuilder;
        /// <summary>
        /// Index specification per transport type. A reset leaves this dictionary alone, so lists
        /// rebuilt after a reset reuse the specifications already applied.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IIndexSpecification> _indexSpecifications;
        /// <summary>
        /// Indexed query sets per transport type, each built over the observed sample list of the
        /// same type in _observedSampleList.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IObservingSampleIndexedList> _indexedLists;
        /// <summary>
        /// One observed sample list manager per transport type, shared by every indexed set of that
        /// type; the values are always the generic manager for the key type, which the cast in
        /// GetObservedSampleListManager relies on.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IObservedSampleListManager> _observedSampleList;
        /// <summary>
        /// Data observers keyed by subscription key; a key is only usable for subscribed queries
        /// while it has an entry here.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IDataObserver> _dataObservers;
        private readonly ILoggingApplicationHandler _loggingHandler;
        private readonly IRemoteAdminNotificationService _remoteAdminNotificationService;

        private IDataHandler _dataHandler;
        private string _topicGroupName;
        /// <summary>
        /// Reflection handle on the generic GenericHopInternalWhere, resolved once in Initialize so
        /// the Type-based Where overloads can close it over a runtime type.
        /// </summary>
        private MethodInfo _genericHopInternalWhereMethodHandle;

        private IInternalReceiveHandler _internalReceiveHandler;

        private IInternalRemoveHandler _internalRemoveHandler;

        /// <summary>
        /// Handle of the reset notification subscription taken in the constructor.
        /// </summary>
        private IDisposable _notificationHandle;

        public event EventHandler<QueryExecutedEventArgs> QueryExecuted;

        public ParticipantQueryHandler(
            IExecutionPlanBuilder executionPlanBuilder,
            ILoggingApplicationHandler loggingHandler ,
            IRemoteAdminNotificationService remoteAdminNotificationService) {
            // Only the constructor dependencies are checked here; the data handler, receive and
            // remove handlers and group name arrive later through Initialize.
            Ensure.That(executionPlanBuilder, "executionPlanBuilder").IsNotNull();
            Ensure.That(loggingHandler, "loggingHandler").IsNotNull();
            Ensure.That(remoteAdminNotificationService, "remoteAdminNotificationService").IsNotNull();

            _executionPlanBuilder = executionPlanBuilder;
            _loggingHandler = loggingHandler;
            _remoteAdminNotificationService = remoteAdminNotificationService;
            _indexSpecifications = new ConcurrentDictionary<Type, IIndexSpecification>();
            _indexedLists = new ConcurrentDictionary<Type, IObservingSampleIndexedList>();
            _dataObservers = new ConcurrentDictionary<Guid, IDataObserver>();
            _observedSampleList = new ConcurrentDictionary<Type, IObservedSampleListManager>();
            // Subscribed from construction on, so a remote reset can clear state even before
            // Initialize has run.
            _notificationHandle = _remoteAdminNotificationService.SubscribeNotification<ResetEndpoint>(HandleRemoteAdminReset);
        }

        private void HandleRemoteAdminReset(ResetEndpoint resetEndpoint) {
            InternalHandleReset();
        }

        /// <summary>
        /// Observers are deactivated rather than disposed before the dictionaries are cleared.
        /// Index specifications survive, so the next query for a type rebuilds its sample list from
        /// the data handler and its index set from the retained specification.
        /// </summary>
        private void InternalHandleReset() {
            foreach (var keyValue in _dataObservers) {
                keyValue.Value.Deactivate();
            }

            _dataObservers.Clear();
            _indexedLists.Clear();
            _observedSampleList.Clear();
        }

        private Type GetKey<TTransportType>()
            where TTransportType : IDataTransportType {
            var type = typeof(TTransportType);
            return type;
        }

        /// <summary>
        /// GetOrAdd makes this both lookup and creation: an unknown key silently gets a new
        /// observer. The factory reads _internalReceiveHandler, so this needs Initialize to have
        /// run first.
        /// </summary>
        private IDataObserver GetDataObserver(Guid subscriptionKey) {
            var dataObserver =
                _dataObservers.GetOrAdd(
                    subscriptionKey,
                    (key) => {
                        _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} new subscription created. Key {subscriptionKey}");
                        return new DataObserver(subscriptionKey, _loggingHandler, _internalReceiveHandler);
                    });
            return dataObserver;
        }

        /// <summary>
        /// Unlike UnSubscribe, which only deactivates, this disposes the observer and removes the
        /// key, so later subscribed queries with it fail to find it.
        /// </summary>
        private void ReleaseDataObserver(Guid subscriptionKey) {
            _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} removing subscription. Key {subscriptionKey}");
            IDataObserver deactivatingObserver;

            if (_dataObservers.TryRemove(subscriptionKey, out deactivatingObserver)) {
                deactivatingObserver.Dispose();
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} subscription removed. Key {subscriptionKey}");
            } else {
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} requested to remove a subscription that does not exist at this time. Key {subscriptionKey}");
            }
        }

        /// <summary>
        /// The ContainsKey check keeps GetDataObserver from creating a new empty observer for an
        /// unknown key just to detach its children.
        /// </summary>
        private void ReleaseChildrenDataObserver(Guid subscriptionKey) {
            if (!_dataObservers.ContainsKey(subscriptionKey)) {
                _loggingHandler.Info($"Child observer should be released but the parent {subscriptionKey} does not exist.");
                return;
            }

            var parentDataObserver = GetDataObserver(subscriptionKey);
            parentDataObserver.DetachChildren();
        }

        /// <summary>
        /// Creates an empty specification on first use per type. The as-cast succeeds because
        /// entries for typeof(T) are only ever stored as IIndexSpecification&lt;T&gt;, here or in
        /// ApplyIndexSpecification.
        /// </summary>
        private IIndexSpecification<TTransportType> GetOrCreateIndexSpecification<TTransportType>()
            where TTransportType : IDataTransportType {
            var type = GetKey<TTransportType>();
            var indexSpecification =
                _indexSpecifications.GetOrAdd(
                    type,
                    (key) => {
                        var result = new IndexSpecification<TTransportType>();

                        return result;
                    });
            return indexSpecification as IIndexSpecification<TTransportType>;
        }

        /// <summary>
        /// Only the indexed set for the type is removed; the observed sample list manager stays, so
        /// a rebuilt index reuses the same observed samples.
        /// </summary>
        private bool DropIndexForSpecification<TTransportType>(
            IIndexSpecification<TTransportType> indexSpecification)
            where TTransportType : IDataTransportType {
            var type = GetKey<TTransportType>();
            IObservingSampleIndexedList indexedList;

            if (_indexedLists.TryRemove(type, out indexedList)) {
                HandleDroppedIndex(indexedList);
                return true;
            }

            return false;
        }

        private void HandleDroppedIndex(IObservingSampleIndexedList observingIndexedList) {
        }

        /// <summary>
        /// The factory captures the instances the data handler holds at that moment and wires the
        /// receive and remove observables, so the list keeps up with later arrivals and removals.
        /// It dereferences _dataHandler, so it needs Initialize.
        /// </summary>
        private IObservedSampleListManager<TTransportType> GetObservedSampleListManager<TTransportType>()
            where TTransportType : IDataTransportType {
            return
                (IObservedSampleListManager<TTransportType>)_observedSampleList.GetOrAdd(
                    typeof(TTransportType),
                    x => {
                        var sampleList = new ObservedSampleList<TTransportType>(_dataHandler.GetInstances<TTransportType>());
                        var observedManager =
                            new ObservedSampleListManager<TTransportType>(
                                _internalReceiveHandler.DataInstanceReceivedObservable,
                                _internalRemoveHandler.DataInstanceRemovedObservable,
                                sampleList);
                        return observedManager;
                    });
        }

        /// <summary>
        /// Returns true only when this call's factory built the set; if an indexed set already
        /// exists for the type, it is kept and the result is false.
        /// </summary>
        private bool CreateIndexForSpecification<TTransportType>(
            IIndexSpecification<TTransportType> indexSpecification)
            where TTransportType : IDataTransportType {
            var type = GetKey<TTransportType>();
            bool indexCreated = false;
            _indexedLists.GetOrAdd(
                type,
                (key) => {
                    var observedSampleList = GetObservedSampleListManager<TTransportType>();
                    var observingIndexedList =
                        new ObservingSampleIndexSet<TTransportType>(
                            observedSampleList.ObservedSampleList,
                            indexSpecification,
                            _executionPlanBuilder);
                    indexCreated = true;
                    return observingIndexedList;
                });
            return indexCreated;
        }

        /// <summary>
        /// Guid.Empty is mapped to null so listeners see root queries without a key; a null key
        /// passes through unchanged, because a null Guid? never equals Guid.Empty.
        /// </summary>
        private void RaiseQueryExecuted(IExecutionPlan executionPlan, Guid? subscriptionKey) {
            if (subscriptionKey == Guid.Empty) {
                // rootQuery
                subscriptionKey = null;
            }

            QueryExecuted?.Invoke(this, new QueryExecutedEventArgs(executionPlan, subscriptionKey));
        }

        /// <summary>
        /// Order matters: first reuse a query the observer already watches with the same predicate,
        /// then make sure a specification and indexed set exist for the type, and only then run the
        /// query.
        /// </summary>
        private IEnumerable<TTransportType> InternalWhere<TTransportType>(Expression<Func<TTransportType, bool>> predicate, IDataObserver dataObserver, Guid? subscriptionKey)
            where TTransportType : IDataTransportType {
            IQueryObserver<TTransportType> foundObserver;

            // A repeat of an already observed predicate returns the existing result set and skips
            // DoQuery, so no QueryExecuted event is raised and no log line is written for it.
            if (dataObserver != null && dataObserver.QueryAlreadyObserved(predicate, out foundObserver)) {
                return foundObserver.ResultSet;
            }

            var type = GetKey<TTransportType>();
            IIndexedList<TTransportType> indexedList = null;
            var indexSpecification = GetOrCreateIndexSpecification<TTransportType>();

            // Locking on the type's specification object serializes index set creation for one
            // type with other holders of the same lock.
            lock (indexSpecification) {
                indexedList =
                    (IIndexedList<TTransportType>)_indexedLists.GetOrAdd(
                        type,
                        (key) => {
                            // this should not happen, but we make sure.
                            indexSpecification.CreatePrimaryKeyIndex();
                            var observedSampleList = GetObservedSampleListManager<TTransportType>();
                            var observingIndexedList =
                                new ObservingSampleIndexSet<TTransportType>(
                                    observedSampleList.ObservedSampleList,
                                    indexSpecification,
                                    _executionPlanBuilder);
                            return observingIndexedList;
                        });
            }

            return DoQuery(predicate, dataObserver, subscriptionKey, indexedList);
        }

        /// <summary>
        /// Both branches materialize with ToList, so callers get a snapshot list and the logged
        /// count matches it. The execution plan comes from the indexed list's Where or from the
        /// observer's AddToObservation, depending on whether a subscription is involved.
        /// </summary>
        private IEnumerable<TTransportType> DoQuery<TTransportType>(Expression<Func<TTransportType, bool>> predicate, IDataObserver dataObserver, Guid? subscriptionKey, IIndexedList<TTransportType> indexedList)
            where TTransportType : IDataTransportType {
            IExecutionPlan executionPlan = null;
            IList<TTransportType> result;

            if (dataObserver == null) {
                result = indexedList.Where(predicate, out executionPlan).ToList();
            } else {
                // The cast holds because every set stored in _indexedLists is an
                // ObservingSampleIndexSet, which this path expects as the observing list.
                result = dataObserver.AddToObservation(out executionPlan, (IObservingSampleIndexedList)indexedList, predicate).ToList();
            }

            RaiseQueryExecuted(executionPlan, subscriptionKey);
            _loggingHandler.Info($"Query Executed on list {typeof(TTransportType).Name} condition {predicate} subscription {(subscriptionKey.HasValue ? subscriptionKey.Value.ToString() : "Not given")} Result Count {result.Count}");
            return result;
        }

        /// <summary>
        /// Target of the reflective calls in the Type-based Where overloads. Unlike the generic
        /// keyed Where, an unknown key throws here instead of returning an empty sequence.
        /// </summary>
        private IEnumerable<TTransportType> GenericHopInternalWhere<TTransportType>(TsfQueryExpression predicateExpression, Guid? subscriptionKey)
            where TTransportType : IDataTransportType {
            IDataObserver dataObserver = null;

            if (subscriptionKey.HasValue && !_dataObservers.TryGetValue(subscriptionKey.Value, out dataObserver)) {
                throw new InvalidSubscriptionException($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
            }

            // Turns the transport-neutral expression into a typed predicate so it can take the
            // same path as a strongly typed query.
            var predicate = predicateExpression.PreCompile<TTransportType>();
            return InternalWhere(predicate, dataObserver, subscriptionKey);
        }

        public IIndexSpecification<TTransportType> GetIndexSpecification<TTransportType>()
            where TTransportType : IDataTransportType {
            Ensure.That(Initialized, "Initialized").Is(true);
            return GetOrCreateIndexSpecification<TTransportType>();
        }

        /// <summary>
        /// If a different specification was already stored, the existing indexed set is dropped
        /// before the new one is stored, and then a set is built for the stored specification. For
        /// example, applying the same instance twice returns false the second time, because the set
        /// already exists and nothing is created.
        /// </summary>
        public bool ApplyIndexSpecification<TTransportType>(IIndexSpecification<TTransportType> indexSpecification)
            where TTransportType : IDataTransportType {
            Ensure.That(Initialized, "Initialized").Is(true);
            var type = GetKey<TTransportType>();

            bool result = true;
            var newIndexSpecification =
                _indexSpecifications.AddOrUpdate(
                    type,
                    (key) => {
                        return indexSpecification;
                    },
                    (key, oldIndexSpecification) => {
                        // Reference equality: reapplying the identical specification keeps the
                        // current indexed set in place.
                        if (indexSpecification == oldIndexSpecification) {
                            return oldIndexSpecification;
                        }

                        DropIndexForSpecification(oldIndexSpecification as IIndexSpecification<TTransportType>);

                        return indexSpecification;
                    });

            result &= CreateIndexForSpecification(newIndexSpecification as IIndexSpecification<TTransportType>);
            return result;
        }

        /// <summary>
        /// Without a parent key, a root observer is created. With a parent key that is unknown, the
        /// new key is returned without any observer registered, so later lookups with it find
        /// nothing.
        /// </summary>
        public Guid CreateChildSubscriptionNode(Guid? parentSubscriptionKey = null) {
            Ensure.That(Initialized, "Initialized").Is(true);
            var subscriptionKey = Guid.NewGuid();
            IDataObserver parentObserver;
            if (parentSubscriptionKey.HasValue && !_dataObservers.TryGetValue(parentSubscriptionKey.Value, out parentObserver)) {
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} The given subscription key {parentSubscriptionKey.Value} does not exist.");
                return subscriptionKey;
            }

            IDataObserver childObserver;
            IDataObserver parentDataObserver;
            // The child is registered in _dataObservers first and only then attached to the parent
            // found by the check above.
            if (parentSubscriptionKey.HasValue && _dataObservers.TryGetValue(parentSubscriptionKey.Value, out parentDataObserver)) {
                childObserver = GetDataObserver(subscriptionKey);
                childObserver.AttachParent(parentDataObserver);
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} new ChildSubscription {subscriptionKey} attached to parent {parentSubscriptionKey.Value}.");
            } else if (parentSubscriptionKey.HasValue) {
                _loggingHandler.Error($"QueryHandler Group : {_topicGroupName} new ChildSubscription {subscriptionKey} could not be attached to parent {parentSubscriptionKey.Value}, because the parent could not be found in list of observers.");
            } else {
                var rootSubscription = GetDataObserver(subscriptionKey);
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} new Root subscription {subscriptionKey} created.");
            }

            return subscriptionKey;
        }

        /// <summary>
        /// Activates the observer before handing out its observable, so a subscription paused by
        /// UnSubscribe resumes through this call.
        /// </summary>
        public IObservable<IChangeContext> Subscribe(Guid subscriptionKey) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);

            IDataObserver dataObserver;

            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                dataObserver.Activate();
                return dataObserver.GetObservable();
            }
            throw new InvalidSubscriptionException($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
        }

        /// <summary>
        /// This member has no Initialized check; an unknown key only logs an error.
        /// </summary>
        public void RegisterCallbackOnChange(Guid subscriptionKey, IResetable resetableObject) {
            IDataObserver dataObserver;

            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                dataObserver.AttachResetDelegate(resetableObject);
            } else {
                _loggingHandler.Error($"Delegate should be attached to subscription {subscriptionKey} but this subscription does not exist.");
            }
        }

        /// <summary>
        /// The observer stays registered and keeps its queries, so Subscribe can reactivate it;
        /// Release is the call that removes it.
        /// </summary>
        public void UnSubscribe(Guid subscriptionKey) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);

            IDataObserver dataObserver;

            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                dataObserver.Deactivate();
            } else {
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
            }
        }

        public void Release(Guid subscriptionKey) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);
            ReleaseDataObserver(subscriptionKey);
        }

        public void ReleaseChildren(Guid subscriptionKey) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);
            ReleaseChildrenDataObserver(subscriptionKey);
        }

        /// <summary>
        /// Adds a property-change source to the subscription's observation; unknown keys are logged
        /// and ignored rather than thrown.
        /// </summary>
        public void RegisterSet(Guid subscriptionKey, INotifyPropertyChanged item) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(item, "item").IsNotNull();
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);
            IDataObserver dataObserver;

            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                dataObserver.AddToObservation(item);
            } else {
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
            }
        }

        /// <summary>
        /// Asks the subscription's observer to be notified on updates of this transport instance;
        /// unknown keys are logged and ignored.
        /// </summary>
        public void RegisterInstance(Guid subscriptionKey, IDataTransportType item) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(item, "item").IsNotNull();
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);
            IDataObserver dataObserver;

            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                dataObserver.GetNotifiedOnUpdate(item);
            } else {
                _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
            }
        }

        /// <summary>
        /// One-time query without a subscription: nothing is observed afterwards, and QueryExecuted
        /// reports a null key.
        /// </summary>
        public IEnumerable<TTransportType> Where<TTransportType>(Expression<Func<TTransportType, bool>> predicate) where TTransportType : IDataTransportType {
            Ensure.That(Initialized, "Initialized").Is(true);
            return InternalWhere<TTransportType>(predicate, null, null);
        }

        public IEnumerable<TTransportType> Where<TTransportType>(Expression<Func<TTransportType, bool>> predicate, Guid subscriptionKey) where TTransportType : IDataTransportType {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);

            IDataObserver dataObserver;

            // An unknown key returns an empty sequence instead of throwing, unlike Subscribe and
            // the Type-based overload.
            if (_dataObservers.TryGetValue(subscriptionKey, out dataObserver)) {
                return InternalWhere<TTransportType>(predicate, dataObserver, subscriptionKey);
            }
            _loggingHandler.Info($"QueryHandler Group : {_topicGroupName} The given subscription key {subscriptionKey} does not exist.");
            return Enumerable.Empty<TTransportType>();
        }

        /// <summary>
        /// A null second argument binds to the Guid? parameter as no subscription. Exceptions from
        /// GenericHopInternalWhere come back wrapped in TargetInvocationException because the call
        /// goes through MethodInfo.Invoke.
        /// </summary>
        public IEnumerable<object> Where(Type transportType, TsfQueryExpression expression) {
            Ensure.That(Initialized, "Initialized").Is(true);
            var genericMethod = _genericHopInternalWhereMethodHandle?.MakeGenericMethod(transportType);
            // The as-cast relies on IEnumerable<T> covariance, which holds for reference element
            // types; otherwise the result is null.
            var result = genericMethod?.Invoke(this, new object[] {expression, null}) as IEnumerable<object>;
            return result;
        }

        public IEnumerable<object> Where(Type transportType, TsfQueryExpression expression, Guid subscriptionKey) {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(subscriptionKey, "subscriptionKey").IsNot(Guid.Empty);

            var genericMethod = _genericHopInternalWhereMethodHandle?.MakeGenericMethod(transportType);

            // The boxed Guid binds to the Guid? parameter, so an unknown key makes
            // GenericHopInternalWhere throw InvalidSubscriptionException, which arrives wrapped by
            // the reflective call.
            var result = genericMethod?.Invoke(this, new object[] {expression, subscriptionKey}) as IEnumerable<object>;

            return result;
        }

        /// <summary>
        /// Explicit interface implementation, so only holders of IInternalQueryHandler can supply
        /// the handlers every query and observer depends on.
        /// </summary>
        void IInternalQueryHandler.Initialize(IDataHandler dataHandler, IInternalReceiveHandler internalReceiveHandler, IInternalRemoveHandler internalRemoveHandler, string topicGroupName) {
            Ensure.That(dataHandler, "dataHandler").IsNotNull();
            Ensure.That(internalReceiveHandler, "internalReceiveHandler").IsNotNull();
            Ensure.That(internalRemoveHandler, "internalRemoveHandler").IsNotNull();
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();

            _dataHandler = dataHandler;
            _topicGroupName = topicGroupName;
            _internalReceiveHandler = internalReceiveHandler;
            _internalRemoveHandler = internalRemoveHandler;

            // GetType() finds the private generic method by name, and the BindingFlags must
            // include NonPublic and Instance because the method is private.
            _genericHopInternalWhereMethodHandle =
                GetType()
                    .GetMethod(
                        nameof(GenericHopInternalWhere),
                        BindingFlags.NonPublic | BindingFlags.Instance);

            // Set last, so the Initialized guards only pass once every field above is assigned.
            Initialized = true;
        }

        /// <summary>
        /// Has the same effect as a remote reset notification: observers and cached lists go, and
        /// specifications stay.
        /// </summary>
        public void Reinit() {
            InternalHandleReset();
        }

        #region Implementation of IInitializable

        public bool Initialized { get; private set; }

        #endregion
    }
}
