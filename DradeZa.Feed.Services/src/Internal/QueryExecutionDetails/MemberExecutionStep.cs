/*
 * Holds a member access node of a query execution tree: the member name, expression kind and
 * value, compared for equality on all three while ExecutionTime is ignored.
 */
using System.Linq.Expressions;

using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.QueryExecutionDetails
{
    internal class MemberExecutionStep : IMemberExecutionStep
    {
        private bool Equals(IMemberExecutionStep memberExecutionStep)
        {
            if (memberExecutionStep == null)
            {
                return false;
            }

            // Member names are compared with the string operator, so the match is ordinal and
            // case-sensitive, and two null names count as equal.
            if (memberExecutionStep.MemberName != MemberName || memberExecutionStep.Expression != Expression || !object.Equals(memberExecutionStep.Value, Value))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IMemberExecutionStep);
        }

        public ExpressionType Expression { get; set; }

        public System.TimeSpan ExecutionTime { get; set; }

        public string MemberName { get; set; }

        public object Value { get; set; }
    }
}
