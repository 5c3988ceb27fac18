using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Observes property changes of one item, with properties chosen by expression.
/// </summary>
internal interface IPropertyObserver<T> : IPropertyObserver
{
    void AddPropertyToObserve<TProperty>(Expression<Func<T, TProperty>> propertyExpression);

    T Item { get; }
}

/// <summary>
/// Raises PropertyChanged for observed properties; Dispose ends the observation.
/// </summary>
internal interface IPropertyObserver : IDisposable
{
    /// <summary>
    /// PropertyChanged event
    /// </summary>
    event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Adds the specified property by name to observe.
    /// Note: Explicit properties should only be used at special cases.
    /// </summary>
    /// <param name="propertyName">Name of the property that should be observed.</param>
    void AddPropertyToObserve(string propertyName);
}
