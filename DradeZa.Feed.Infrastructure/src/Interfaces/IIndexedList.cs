namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;

/// <summary>
/// Provides the capabilities of an indexed list.
/// </summary>
internal interface IIndexedList
{
    /// <summary>
    /// Creates an equals expression for the given property and value.
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    BinaryExpression CreateEqualsExpression(string propertyName, object value);

    /// <summary>
    /// Creates a lambda expression from the given expression.
    /// </summary>
    /// <param name="expression"></param>
    /// <returns></returns>
    LambdaExpression CreateLambdaExpression(BinaryExpression expression);

    /// <summary>
    /// Filters the list by the given predicate.
    /// </summary>
    /// <param name="predicate"></param>
    /// <returns></returns>
    System.Collections.IEnumerable Where(LambdaExpression predicate);
}

/// <summary>
/// Provides the capabilities of a typed indexed list.
/// </summary>
/// <typeparam name="T"></typeparam>
internal interface IIndexedList<T> : IIndexedList
{
    /// <summary>
    /// Filters the list by the given predicate.
    /// </summary>
    /// <param name="predicate"></param>
    /// <param name="executionPlan"></param>
    /// <returns></returns>
    IEnumerable<T> Where(Expression<Func<T, bool>> predicate, out IExecutionPlan executionPlan);
}
