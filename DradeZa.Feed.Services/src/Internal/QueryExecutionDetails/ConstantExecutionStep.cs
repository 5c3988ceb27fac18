/*
 * Holds a constant node of a query execution tree, equal to another when its expression kind and
 * value match, with ExecutionTime left out of the comparison.
 */
using System.Linq.Expressions;

using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.QueryExecutionDetails
{
    internal class ConstantExecutionStep : IConstantExecutionStep
    {
        private bool Equals(IConstantExecutionStep memberExecutionStep)
        {
            if (memberExecutionStep == null)
            {
                return false;
            }

            // object.Equals treats two null values as equal and otherwise defers to Value's own
            // Equals, so boxed values of the same type compare by value.
            if (memberExecutionStep.Expression != Expression || !object.Equals(memberExecutionStep.Value, Value))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IConstantExecutionStep);
        }

        public ExpressionType Expression { get; set; }

        public System.TimeSpan ExecutionTime { get; set; }

        public object Value { get; set; }
    }
}
