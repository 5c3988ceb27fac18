/*
 * Represents an aggregation node in a query execution tree: an expression kind plus ordered child
 * steps, with value equality that ignores ExecutionTime. Child steps are compared through
 * object.Equals, so nested aggregation, member and constant steps are compared by their own Equals
 * overrides, recursively.
 */
using System.Linq;
using System.Linq.Expressions;

using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.QueryExecutionDetails
{
    internal class AggregationStep : IAggregationStep
    {
        private bool Equals(IAggregationStep aggregationStep)
        {
            if (aggregationStep == null)
            {
                return false;
            }

            if (aggregationStep.Expression != Expression)
            {
                return false;
            }

            // If either side has null Steps the two are unequal, even when both are null, so an
            // aggregation with null Steps does not equal itself.
            if (aggregationStep.Steps == null || Steps == null)
            {
                return false;
            }

            var aggregationSteps = aggregationStep.Steps.ToArray();
            var steps = Steps.ToArray();

            if (aggregationSteps.Length != steps.Length)
            {
                return false;
            }

            for (var i = 0; i < steps.Length; i++)
            {
                if (!object.Equals(steps[i], aggregationSteps[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IAggregationStep);
        }

        public ExpressionType Expression { get; set; }

        public System.TimeSpan ExecutionTime { get; set; }

        public System.Collections.Generic.IEnumerable<IExecutionStep> Steps { get; set; }
    }
}
