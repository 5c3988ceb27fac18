namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

/// <summary>
/// Provides the capabilities to implement an execution plan.
/// </summary>
public interface IExecutionPlan
{
    /// <summary>
    /// Gets the affected members.
    /// </summary>
    IEnumerable<string> AffectedMembers { get; }

    /// <summary>
    /// Gets the total execution time.
    /// </summary>
    TimeSpan TotalTime { get; }

    /// <summary>
    /// Gets all execution steps.
    /// </summary>
    IEnumerable<IExecutionStep> ExecutionSteps { get; }
}
