/*
 * Collects change sources for one subscription and turns each change into an IChangeContext:
 * property observers, query observers, per-instance update callbacks from the receive handler, and
 * triggers from child observers. All of them end in HandleTrigger. It pushes the context to the
 * subject while the observer is active, and always forwards it to the parent, so changes climb the
 * parent chain. Parent and child links are kept on both sides through matching attach and detach
 * calls. Most public methods check _isDisposing before and after their work, so a Dispose that
 * starts mid-call still tears down whatever the call added.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Subjects;
using System.Text.RegularExpressions;
using EnsureThat;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.DataObserving
{
    internal partial class DataObserver : IDataObserver, I_InternalService
    {
        #region local fields

        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IInternalReceiveHandler _receiveHandler;
        private readonly IDisposable _receiveObservable;

        /// <summary>
        /// Query observers grouped by their ItemType, so QueryAlreadyObserved only compares
        /// predicates of the same transport type.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConcurrentBag<IQueryObserver>> _queryObservers;
        private readonly ConcurrentBag<IPropertyObserver<INotifyPropertyChanged>> _propertyObservers;
        /// <summary>
        /// Keyed by instance identifier; every value is InstanceUpdateReceivedTrigger, and only
        /// keys registered through GetNotifiedOnUpdate ever fire.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, Action<Guid, IDataTransportType>> _instanceObservers;
        private readonly ConcurrentDictionary<Guid, IDataObserver> _childSubscriptions;
        /// <summary>
        /// Emits change contexts only while _isActive is true; it is completed on the first Dispose
        /// and disposed at the end of it.
        /// </summary>
        private readonly Subject<IChangeContext> _subject;

        private IDataObserver? _subscriptionParent;
        private WeakReference<IResetable>? _restableWeakReference;
        private bool _isActive;
        private bool _isDisposed;
        private bool _isDisposing;

        #endregion

        #region Constructors

        public DataObserver(Guid subscriptionKey, ILoggingApplicationHandler loggingApplicationHandler, IInternalReceiveHandler receiveHandler)
        {
            _queryObservers = new ConcurrentDictionary<Type, ConcurrentBag<IQueryObserver>>();
            _propertyObservers = new ConcurrentBag<IPropertyObserver<INotifyPropertyChanged>>();
            _instanceObservers = new ConcurrentDictionary<Guid, Action<Guid, IDataTransportType>>();
            _childSubscriptions = new ConcurrentDictionary<Guid, IDataObserver>();
            _subject = new Subject<IChangeContext>();

            Ensure.That(subscriptionKey).IsNot(Guid.Empty);
            Ensure.That(loggingApplicationHandler).IsNotNull();
            Ensure.That(receiveHandler).IsNotNull();

            SubscriptionKey = subscriptionKey;
            _loggingApplicationHandler = loggingApplicationHandler;
            _receiveHandler = receiveHandler;

            // The subscription lives until Dispose, and every update from the receive handler
            // reaches DataInstanceUpdated, even updates for keys this observer never registered.
            _receiveObservable = _receiveHandler.DataInstanceUpdateObservable
                                                .Subscribe(DataInstanceUpdated);
        }

        #endregion

        #region Instance notification things

        private void DataInstanceUpdated(DataTransportReceivedEventArgs args)
        {
            if (_isDisposed || _isDisposing) return;

            // Updates whose key was not registered through GetNotifiedOnUpdate are dropped here.
            if (_instanceObservers.TryGetValue(args.Key, out Action<Guid, IDataTransportType>? method))
            {
                method(args.Key, args.DataItem);
            }
        }

        #endregion

        #region IDataSubscription

        public IObservable<IChangeContext> GetObservable()
        {
            return _subject;
        }

        public Guid SubscriptionKey { get; }

        public Guid? ParentSubscriptionKey => _subscriptionParent?.SubscriptionKey;

        /// <summary>
        /// The single funnel for all triggers: the subject is notified only while active, but the
        /// parent gets the context whether or not this observer is active.
        /// </summary>
        private void HandleTrigger(IInternalChangeContext changeContext)
        {
            if (changeContext == null)
            {
                _loggingApplicationHandler.Info("ChangeContext is null, the target object this observer belongs to seems to be not existing.");
                return;
            }

            if (_isActive)
            {
                // this subscription have an observer
                lock (_subject)
                {
                    // The lock makes OnNext calls from thread-pool, receive-handler and child
                    // triggers run one at a time, as Rx subscribers expect.
                    _loggingApplicationHandler.Info($"Subscription {SubscriptionKey} triggered.");
                    _subject.OnNext(changeContext);
                }
            }

            if (_subscriptionParent != null)
            {
                _loggingApplicationHandler.Info($"Fired trigger for observer {SubscriptionKey} (parent = {_subscriptionParent?.SubscriptionKey}).");
                _subscriptionParent?.ChildSubscriptionTriggered(changeContext);
            }
        }

        private void InstanceUpdateReceivedTrigger(Guid key, IDataTransportType instance)
        {
            var changeContext = GetChangeContext();

            // set guid because of request or so
            changeContext.UpdatedInstance = instance;
            // Setting UpdatedInstance and InstanceKey lets a parent's ChildSubscriptionTriggered
            // recognise an instance-driven change and skip it.
            changeContext.InstanceKey = key;

            HandleTrigger(changeContext);
        }

        private void PropertyObserverOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HandleTrigger(GetChangeContext());
        }

        private void QueryObserverOnQueryResultChanged(object sender, EventArgs e)
        {
            _loggingApplicationHandler.Info($"Trigger {sender} changed in Subscription {SubscriptionKey}");
            HandleTrigger(GetChangeContext());
        }

        private void OnChildSubscriptionTriggered(IInternalChangeContext changeContext)
        {
            HandleTrigger(changeContext);
        }

        private bool IsExpressionContainsDisplayClass<TTransportType>(Expression<Func<TTransportType, bool>> predicate)
            where TTransportType : IDataTransportType
        {
            // Predicates whose text matches this pattern are never matched by
            // QueryAlreadyObserved, so each such call ends with a new QueryObserver.
            return Regex.IsMatch(predicate.ToString(), "c__DisplayClass[0-9]*_[0-9]*");
        }

        public void AddToObservation(INotifyPropertyChanged itemToObserve)
        {
            if (_isDisposing) return;

            // An item that is already observed is not wrapped a second time, so repeated calls
            // with the same object add no extra handlers.
            if (_propertyObservers.None(x => x.Item.Equals(itemToObserve)))
            {
                var observer = new PropertyObserver<INotifyPropertyChanged>(itemToObserve);
                var members = itemToObserve.GetType().GetProperties();

                // ReSharper disable once LoopCanBeConvertedToQuery --> For debugging purposes this was no converted into a LINQ-statement
                foreach (var member in members)
                {
                    // Every public property except these two is observed, so a change to either of
                    // them alone never triggers the subscription.
                    if (member.Name.In("TimeCode", "StfTime"))
                    {
                        continue;
                    }
                    observer.AddPropertyToObserve(member.Name);
                }

                observer.PropertyChanged += PropertyObserverOnPropertyChanged;
                _propertyObservers.Add(observer);
            }

            if (_isDisposing)
                Dispose();
        }

        public void GetNotifiedOnUpdate(IDataTransportType itemToObserve)
        {
            if (_isDisposing) return;

            // TryAdd keeps the first registration for an identifier; a null identifier is stored
            // under Guid.Empty, so all such items share one entry.
            _instanceObservers.TryAdd(itemToObserve.CalculateIdentifier() ?? Guid.Empty, InstanceUpdateReceivedTrigger);

            if (_isDisposing)
                Dispose();
        }

        public IList<TTransportType> AddToObservation<TTransportType>(
            out IExecutionPlan executionPlan, IObservingSampleIndexedList source, Expression<Func<TTransportType, bool>> predicate)
            where TTransportType : IDataTransportType
        {
            if (_isDisposing)
            {
                executionPlan = null;
                return new List<TTransportType>();
            }

            var queryObserver = new QueryObserver<TTransportType>(source, predicate, _loggingApplicationHandler);
            queryObserver.QueryResultChanged += QueryObserverOnQueryResultChanged;

            // The observer is added to the bag for its item type, and a new bag is created for the
            // first query of that type.
            _queryObservers.AddOrUpdate(
                queryObserver.ItemType,
                (type) => new ConcurrentBag<IQueryObserver> { queryObserver },
                (type, list) =>
                {
                    list.Add(queryObserver);
                    return list;
                });

            var result = queryObserver.ResultSet;
            executionPlan = queryObserver.UsedExecutionPlan;

            if (_isDisposing)
            {
                Dispose();
                executionPlan = null;
                return new List<TTransportType>();
            }

            // The caller gets a copy of the current result set, not the observer's own collection.
            return new List<TTransportType>(result);
        }

        public void Activate()
        {
            _isActive = true;
        }

        public void Deactivate()
        {
            _isActive = false;
        }

        public bool QueryAlreadyObserved<TTransportType>(Expression<Func<TTransportType, bool>> predicate, out IQueryObserver<TTransportType> queryObserver) where TTransportType : IDataTransportType
        {
            queryObserver = null;
            if (_isDisposing) return false;

            if (_queryObservers.TryGetValue(typeof(TTransportType), out var queries))
            {
                foreach (var item in queries.Cast<IQueryObserver<TTransportType>>())
                {
                    // The first observer whose expression equals the predicate is returned, so
                    // equal queries can share one observer.
                    if (!IsExpressionContainsDisplayClass(predicate) && item.ExpressionEquals(predicate))
                    {
                        queryObserver = item;
                        return true;
                    }
                }
            }

            if (_isDisposing)
                Dispose();

            return false;
        }

        public void AttachParent(IDataObserver subscriptionParent)
        {
            if (_isDisposing) return;

            Ensure.That(subscriptionParent).IsNotNull();

            // The field is set before AttachChild. The parent then calls AttachParent back; that
            // second pass sets the same parent again, and its AttachChild call hits the existing
            // key, logs and returns, which ends the recursion.
            _subscriptionParent = subscriptionParent;
            _subscriptionParent?.AttachChild(this);

            if (_isDisposing)
                Dispose();
        }

        public void DetachParent(IDataObserver subscriptionParent)
        {
            if (_isDisposing || _isDisposed) return;

            // ReSharper disable once InvertIf
            if (_subscriptionParent == subscriptionParent)
            {
                var parent = _subscriptionParent;
                // The field is cleared before DetachChild, so the parent's call back into
                // DetachParent no longer matches and stops there.
                _subscriptionParent = null;
                parent?.DetachChild(this);
            }
        }

        public void AttachChild(IDataObserver subscriptionChild)
        {
            Ensure.That(subscriptionChild).IsNotNull();

            // The dictionary is keyed by SubscriptionKey, so a second child with the same key is
            // rejected even if it is a different object.
            if (!_childSubscriptions.TryAdd(subscriptionChild.SubscriptionKey, subscriptionChild))
            {
                _loggingApplicationHandler.Info($"DataObserver try to add child subscription {subscriptionChild} to parent {SubscriptionKey} but this child seems to be already know.");
                return;
            }

            subscriptionChild.AttachParent(this);
        }

        public void DetachChild(IDataObserver subscriptionChild)
        {
            if (!_childSubscriptions.TryRemove(subscriptionChild.SubscriptionKey, out IDataObserver childRemoved))
            {
                _loggingApplicationHandler.Info($"DataObserver try to remove a child subscription {subscriptionChild.SubscriptionKey} that is no child of parent {SubscriptionKey}.");
                return;
            }

            // If another object was stored under the same key, it is unlinked too, so that it does
            // not keep pointing at this parent.
            if (!subscriptionChild.Equals(childRemoved))
            {
                childRemoved.DetachParent(this);
            }

            subscriptionChild.DetachParent(this);
        }

        public void DetachChildren()
        {
            // A snapshot is taken because each DetachParent calls back into DetachChild, which
            // removes entries from the dictionary.
            foreach (var child in _childSubscriptions.Values.ToList())
            {
                child.DetachParent(this);
            }
        }

        public void ChildSubscriptionTriggered(IInternalChangeContext changeContext)
        {
            if (_isDisposing) return;

            // when the parent do observe instance updates and the child subscription updates because of a instance update, we just ignore this change
            if (changeContext.UpdatedInstance != null && _instanceObservers.ContainsKey(changeContext.InstanceKey))
            {
                return;
            }

            OnChildSubscriptionTriggered(changeContext);

            if (_isDisposing)
                Dispose();
        }

        public void AttachResetDelegate(IResetable resetableObject)
        {
            // A weak reference is stored, so this observer does not keep the resettable object
            // alive.
            _restableWeakReference = new WeakReference<IResetable>(resetableObject);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            // Deactivating, unlinking the parent and completing the subject run only on the first
            // call; later calls made by the _isDisposing checks in other methods skip straight to
            // the cleanup below.
            if (!_isDisposing)
            {
                // the stdk receive handler is passed by a extern service, so if all subscriptions are disposed,
                // he should not be disposed.

                Deactivate();
                DetachParent(_subscriptionParent);
                _subject.OnCompleted();
            }

            _isDisposing = true;

            _receiveObservable?.Dispose();

            // The outer loop repeats until both collections are empty, which picks up observers
            // that concurrent AddToObservation calls added while draining was under way.
            while (!_propertyObservers.IsEmpty || !_queryObservers.IsEmpty)
            {
                while (_propertyObservers.TryTake(out var propOb))
                {
                    propOb.PropertyChanged -= PropertyObserverOnPropertyChanged;
                    propOb.Dispose();
                }

                foreach (var item in _queryObservers.Keys)
                {
                    if (!_queryObservers.TryRemove(item, out var collection))
                        continue;

                    while (collection.TryTake(out IQueryObserver queryObserver))
                    {
                        // Handlers are removed before disposal, so a disposed observer can no
                        // longer reach HandleTrigger.
                        queryObserver.QueryResultChanged -= QueryObserverOnQueryResultChanged;
                        queryObserver.Dispose();
                    }
                }
            }

            _queryObservers?.Clear();
            _instanceObservers?.Clear();
            _subject?.Dispose();

            _isDisposed = true;
        }

        #endregion
    }
}
