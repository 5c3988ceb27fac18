namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

/// <summary>
/// This interface provides specific data observer or in advanced use cases the whole data observer capabilities.
/// </summary>
internal interface IDataObserver : I_InternalService, IDisposable
{
    /// <summary>
    /// Gets an observable which can be subscribed to. For each taken subscription, the subscriber gets notified when the observed data has been changed.
    /// </summary>
    /// <returns></returns>
    IObservable<IChangeContext> GetObservable();

    /// <summary>
    /// Adds the given data instance to observer list. All changes which affect the given instance will be sent to the subscriber.
    /// </summary>
    /// <param name="itemToObserve"></param>
    void AddToObservation(INotifyPropertyChanged itemToObserve);

    /// <summary>
    /// Gets notified in case the item is touched (e.g. index, etc.).
    /// </summary>
    /// <param name="itemToObserve"></param>
    void GetNotifiedOnUpdate(IDataTransportType itemToObserve);

    /// <summary>
    /// Adds the given query to observation. All changes which affect the given query will be notified.
    /// </summary>
    /// <typeparam name="TTransportType"></typeparam>
    /// <param name="executionPlan"></param>
    /// <param name="source"></param>
    /// <param name="predicate"></param>
    /// <returns></returns>
    IList<TTransportType> AddToObservation<TTransportType>(out IExecutionPlan executionPlan, IObservingSampleIndexedList source, Expression<Func<TTransportType, bool>> predicate) where TTransportType : IDataTransportType;

    /// <summary>
    /// Activates the data observer.
    /// </summary>
    void Activate();

    /// <summary>
    /// Deactivates the data observer.
    /// </summary>
    void Deactivate();

    /// <summary>
    /// Checks whether the given query is already being observed.
    /// </summary>
    /// <typeparam name="TTransportType"></typeparam>
    /// <param name="predicate"></param>
    /// <param name="queryObserver"></param>
    /// <returns></returns>
    bool QueryAlreadyObserved<TTransportType>(Expression<Func<TTransportType, bool>> predicate, out IQueryObserver<TTransportType> queryObserver) where TTransportType : IDataTransportType;

    /// <summary>
    /// Attaches the given data observer as parent.
    /// </summary>
    /// <param name="subscriptionParent"></param>
    void AttachParent(IDataObserver subscriptionParent);

    /// <summary>
    /// Detaches the given data observer as parent.
    /// </summary>
    /// <param name="subscriptionParent"></param>
    void DetachParent(IDataObserver subscriptionParent);

    /// <summary>
    /// Attaches the given data observer as child.
    /// </summary>
    /// <param name="subscriptionChild"></param>
    void AttachChild(IDataObserver subscriptionChild);

    /// <summary>
    /// Detaches the given data observer as child.
    /// </summary>
    /// <param name="subscriptionChild"></param>
    void DetachChild(IDataObserver subscriptionChild);

    /// <summary>
    /// Detaches all children.
    /// </summary>
    void DetachChildren();
    
    /// <summary>
    /// A child has been triggered.
    /// </summary>
    /// <param name="changeContext"></param>
    void ChildSubscriptionTriggered(IInternalChangeContext changeContext);
    
    /// <summary>
    /// Attaches the given IResetable.
    /// </summary>
    /// <param name="resetableObject"></param>
    void AttachResetDelegate(IResetable resetableObject);

    /// <summary>
    /// Returns the internal change context. End users should use <see cref="IChangeContext"/>.
    /// </summary>
    /// <returns></returns>
    IInternalChangeContext GetChangeContext();

    /// <summary>
    /// Gets the subscription key.
    /// </summary>
    Guid SubscriptionKey { get; }

    /// <summary>
    /// Gets the parent subscription key. Can be null (subscription has no parent).
    /// </summary>
    Guid? ParentSubscriptionKey { get; }
}
