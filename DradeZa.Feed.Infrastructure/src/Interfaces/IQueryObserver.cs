/*
 * Watches a query. The untyped base raises QueryResultChanged and reports the item type and the
 * execution plan used, and the typed variant exposes the result set and compares a predicate with
 * its own expression.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IQueryObserver<T> : IQueryObserver where T : IDataTransportType
{
    IEnumerable<T> ResultSet { get; }
    bool ExpressionEquals(Expression<Func<T, bool>> predicate);
}

internal interface IQueryObserver : IDisposable
{
    event EventHandler QueryResultChanged;
    Type ItemType { get; }
    IExecutionPlan UsedExecutionPlan { get; }
}
