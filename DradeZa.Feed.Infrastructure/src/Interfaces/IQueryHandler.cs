using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Interface for querying data instance an receiving data update notifications using <see cref="INotifyPropertyChanged"/>.
/// </summary>
/// <remarks>To register a query arbitrary number of arbitrary query specification can be created. Each query results in a
/// subscription managed by the <see cref="IQueryHandler"/>. The <see cref="IQueryHandler"/> manages
/// the existing subscriptions. Using this interface implementations allows to specify the required level of detail.
/// </remarks>
public interface IQueryHandler
{
    /// <summary>
    /// Event is raised for each query that gets executed (<see cref="Interfaces.IQueryHandler"/>.<see cref="Where{TTransportType}(Expression{Func{TTransportType,bool}})"/>).
    /// </summary>
    event EventHandler<QueryExecutedEventArgs> QueryExecuted;

    /// <summary>
    /// Get a new <see cref="IIndexSpecification{T}"/>
    /// </summary>
    /// <typeparam name="TTransportType"><see cref="IDataTransportType"/> the <see cref="IIndexSpecification{T}"/> describes.</typeparam>
    /// <returns>A new <see cref="IIndexSpecification{T}"/>.</returns>
    /// <remarks>for each <typeparamref name="TTransportType"/> <see cref="DradeZa.Feed.Infrastructure.Interfaces.ITopicPropertiesHandler"/> builds up a list of properties which get evaluated on query executition.
    /// Constraining on properties not listed in that list will result in post processing which may not be optimized. </remarks>
    IIndexSpecification<TTransportType> GetIndexSpecification<TTransportType>() where TTransportType : IDataTransportType;

    /// <summary>
    /// Apply created or changed <see cref="IIndexSpecification{T}"/> created by <see cref="GetIndexSpecification{TTransportType}"/>.
    /// </summary>
    /// <typeparam name="TTransportType"><see cref="IDataTransportType"/> the <see cref="IIndexSpecification{T}"/> describes.</typeparam>
    /// <param name="indexSpecification"><see cref="IIndexSpecification{T}"/> describing the index which should be available for querying.</param>
    /// <returns>Indicates whether the query optimization expression was used or not.</returns>
    bool ApplyIndexSpecification<TTransportType>(IIndexSpecification<TTransportType> indexSpecification) where TTransportType : IDataTransportType;

    /// <summary>
    /// Creates a managged subscription, to receive data instance updates using <see cref="INotifyPropertyChanged"/>.
    /// </summary>
    /// <param name="parentSubscriptionKey">In case of <c>null</c> the created subscription ("family-root") will be in the <c>null</c>-family. If not <c>null</c> the created subscription will belong to the family to which <paramref name="parentSubscriptionKey"/> belonges.</param>
    /// <returns>Create subscription can be used in the <see cref="ReleaseChildren"/>, <see cref="Release"/> and <see cref="Subscribe"/> methods.</returns>
    Guid CreateChildSubscriptionNode(System.Guid? parentSubscriptionKey=default);

    /// <summary>
    /// Starts receiving data instance updates on the specified subscription.
    /// </summary>
    /// <remarks>Upates will continue being received until <see cref="IDisposable.Dispose"/>() is called on the recturn value. </remarks>
    /// <param name="subscriptionKey">Key of a subscription created using <see cref="CreateChildSubscriptionNode"/></param>
    /// <returns>An <see cref="IDisposable"/> which can be used to stop receiving data instance updates.</returns>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    IObservable<IChangeContext> Subscribe(Guid subscriptionKey);

    /// <summary>
    /// Subscribes to the <see cref="IResetable.Reset()"/> notifications of <see cref="IChangeContext.Item"/>.
    /// </summary>
    /// <param name="subscriptionKey">Key of a subscription created using <see cref="CreateChildSubscriptionNode"/>. Using this key is just to get the scoping of the subscriptions right which removes the calback automatically on unsubscribe.</param>
    /// <param name="resetableObject">Object to subscribe for <see cref="IResetable.Reset()"/> notifications.</param>
    /// <remarks><b>Note:</b>Use trugh the queried <see cref="IChangeContext.Item"/>.<see cref="IResetable.Reset()"/> to wire up callbacks to the also queried data instances. <paramref name="subscriptionKey"/> was created calling <see cref="CreateChildSubscriptionNode"/>.Wiring up a new callback can happen any time aftert <see cref="CreateChildSubscriptionNode"/> has been called e.g. within the <see cref="IChangeContext"/> processing lambda or even later.</remarks>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="resetableObject"/> is unknwown.</exception>
    void RegisterCallbackOnChange(Guid subscriptionKey, IResetable resetableObject);

    /// <summary>
    /// Stops receiving data instance updates on the specified subscription.
    /// </summary>
    /// <remarks>Use <see cref="Release"/> or <see cref="ReleaseChildren"/> to also free up subscription data used internaly.</remarks>
    /// <param name="subscriptionKey">Key of a subscription created using <see cref="CreateChildSubscriptionNode"/></param>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    void UnSubscribe(Guid subscriptionKey);

    /// <summary>
    /// Releases the resources and subscriptions associated with the specified subscription key, including any associated resetable objects.
    /// </summary>
    /// <param name="subscriptionKey"><see cref="Guid"/> of subscription created by calling <see cref="CreateChildSubscriptionNode"/>.</param>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    void Release(Guid subscriptionKey);

    /// <summary>
    /// Releases all child resources and subscriptions associated with the specified subscription key, including any associated resetable objects.
    /// </summary>
    /// <param name="subscriptionKey"><see cref="Guid"/> of subscription created by calling <see cref="CreateChildSubscriptionNode"/>.</param>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    void ReleaseChildren(Guid subscriptionKey);

    /// <summary>
    /// Registers a set of <see cref="INotifyPropertyChanged"/> instances for notifications, associated with a specific subscription key.
    /// </summary>
    /// <param name="subscriptionKey">key of a subscription created using <see cref="CreateChildSubscriptionNode"/></param>
    /// <param name="item">A set of objects implementing <see cref="INotifyPropertyChanged"/>.</param>
    /// <remarks><paramref name="subscriptionKey"/> must not be used multiple times when registering instances of <see cref="INotifyPropertyChanged"/>;</remarks>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    void RegisterSet(Guid subscriptionKey, System.ComponentModel.INotifyPropertyChanged item);

    /// <summary>
    /// Registers a set of <see cref="IDataTransportType"/> instances for notifications, associated with a specific subscription key.
    /// </summary>
    /// <param name="subscriptionKey">key of a subscription created using <see cref="CreateChildSubscriptionNode"/></param>
    /// <param name="item">A  <see cref="IDataTransportType"/> instance.</param>
    /// <remarks><paramref name="subscriptionKey"/> must not be used multiple times when registering instances;</remarks>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    void RegisterInstance(Guid subscriptionKey, IDataTransportType item);
    /// <summary>
    /// Queries data instance using the specified query.
    /// </summary>
    /// <typeparam name="TTransportType">Type of the data instance that to be queried. Must be a type implementing <see cref="IDataTransportType"/>.</typeparam>
    /// <param name="predicate">Query specified as .Net expression.</param>
    /// <returns>Returns the data instances matching the query.</returns>
    IEnumerable<TTransportType> Where<TTransportType>(Expression<Func<TTransportType, bool>> predicate) where TTransportType : IDataTransportType;

    /// <summary>
    /// Queries data instance using the specified query. 
    /// </summary>
    /// <typeparam name="TTransportType">Type of the data instance that to be queried. Must be a type implementing <see cref="IDataTransportType"/>.</typeparam>
    /// <param name="predicate">Query specified as .Net expression.</param>
    /// <param name="subscriptionKey">A subscription created using <see cref="CreateChildSubscriptionNode"/>, the return value of the call of <see cref="CreateChildSubscriptionNode"/></param>
    /// <returns>Returns the data instances matching the query and reacts on changes notified by <see cref="INotifyPropertyChanged"/>.</returns>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    IEnumerable<TTransportType> Where<TTransportType>(Expression<Func<TTransportType, bool>> predicate, Guid subscriptionKey) where TTransportType : IDataTransportType;

    /// <summary>
    /// Queries data instance using the specified query.
    /// </summary>
    /// <param name="transportType">Type of the data instance that is to be queried. Must be a type implementing <see cref="IDataTransportType"/>.</param>
    /// <param name="expression">Query specified as <see cref="TsfQueryExpression"/>.</param>
    /// <returns>Returns the data instances matching the query.</returns>
    IEnumerable<object> Where(Type transportType, TsfQueryExpression expression);

    /// <summary>
    /// Queries data instance using the specified query. 
    /// </summary>
    /// <param name="transportType">Type of the data instance that to be queried. Must be a type implementing <see cref="IDataTransportType"/>.</param>
    /// <param name="expression">Query specified as <see cref="TsfQueryExpression"/>.</param>
    /// <param name="subscriptionKey">A subscription created using <see cref="CreateChildSubscriptionNode"/>, the return value of the call of <see cref="CreateChildSubscriptionNode"/></param>
    /// <returns>Returns the data instances matching the query and reacts on changes notified by <see cref="INotifyPropertyChanged"/>.</returns>
    /// <exception cref="ExceptionHandling.Interface.TsfException"><paramref name="subscriptionKey"/> is unknwown.</exception>
    IEnumerable<object> Where(Type transportType, TsfQueryExpression expression, Guid subscriptionKey);
}
