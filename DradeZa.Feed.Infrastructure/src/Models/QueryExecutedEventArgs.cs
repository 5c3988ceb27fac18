using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Raised after a query ran, with its execution plan and the subscription it ran for (null for a
/// query without subscription).
/// </summary>
public class QueryExecutedEventArgs : EventArgs
{
    public QueryExecutedEventArgs(IExecutionPlan executionPlan, Guid? subscriptionKey)
    {
        ExecutionPlan = executionPlan;
        SubscriptionKey = subscriptionKey;
    }

    public IExecutionPlan ExecutionPlan { get; }

    public Guid? SubscriptionKey { get; }
}
