namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Collections.Generic;

/// <summary>
/// Provides the attributes of an aggregation execution step.
/// </summary>
public interface IAggregationStep : IExecutionStep
{
    /// <summary>
    /// Gets the aggregated steps.
    /// </summary>
    IEnumerable<IExecutionStep> Steps { get; }
}
