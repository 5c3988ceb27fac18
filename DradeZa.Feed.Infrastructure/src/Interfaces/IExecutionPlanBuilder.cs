namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Linq.Expressions;

/// <summary>
/// Provides the capabilities to create an execution plan.
/// </summary>
public interface IExecutionPlanBuilder
{
    /// <summary>
    /// Creates a single member execution step.
    /// </summary>
    /// <param name="memberName"></param>
    /// <param name="expression"></param>
    /// <param name="value"></param>
    /// <param name="timeElapsed"></param>
    /// <returns></returns>
    IMemberExecutionStep CreateMemberExecutionStep(string memberName, ExpressionType expression, object value, TimeSpan timeElapsed);
    
    /// <summary>
    /// Creates an aggregation.
    /// </summary>
    /// <param name="expression"></param>
    /// <param name="timeElapsed"></param>
    /// <param name="executionSteps"></param>
    /// <returns></returns>
    IAggregationStep CreateAggregationStep(ExpressionType expression, TimeSpan timeElapsed, params IExecutionStep[] executionSteps);

    /// <summary>
    /// Compiles the execution plan.
    /// </summary>
    /// <param name="rootExecutionStep"></param>
    /// <returns></returns>
    IExecutionPlan Compile(IExecutionStep rootExecutionStep);
}
