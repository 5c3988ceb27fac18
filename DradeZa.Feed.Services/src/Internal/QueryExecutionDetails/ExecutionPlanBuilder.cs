/*
 * Builds the objects that record how a query ran. Member steps hold a member name, an expression
 * type, a value and the elapsed time, and aggregation steps group child steps under one expression
 * type. Callers nest member steps inside aggregations and then pass the top step to Compile to get
 * the plan.
 */
using System;
using System.Linq.Expressions;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.QueryExecutionDetails
{
    // ReSharper disable once UnusedMember.Global // Created by dependency injection framework
    public class ExecutionPlanBuilder :
        IExecutionPlanBuilder
    {
        public IMemberExecutionStep CreateMemberExecutionStep(string memberName, ExpressionType expression, object value, TimeSpan timeElapsed)
        {
            return new MemberExecutionStep
            {
                MemberName = memberName,
                Value = value,
                Expression = expression,
                ExecutionTime = timeElapsed
            };
        }

        /// <summary>
        /// When no child steps are passed, executionSteps is an empty array rather than null.
        /// </summary>
        public IAggregationStep CreateAggregationStep(ExpressionType expression, TimeSpan timeElapsed, params IExecutionStep[] executionSteps)
        {
            return new AggregationStep
            {
                Expression = expression,
                Steps = executionSteps,
                ExecutionTime = timeElapsed
            };
        }

        public IExecutionPlan Compile(IExecutionStep rootExecutionStep)
        {
            return new ExecutionPlan(rootExecutionStep);
        }
    }
}
