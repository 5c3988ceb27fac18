namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Linq.Expressions;

/// <summary>
/// Provides the attributes of an execution step.
/// </summary>
public interface IExecutionStep
{
    /// <summary>
    /// Gets the expression type.
    /// </summary>
    ExpressionType Expression { get; }

    /// <summary>
    /// Gets the execution time.
    /// </summary>
    TimeSpan ExecutionTime { get; }
}
