using System;
using System.Linq.Expressions;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Name of the member the expression reads, e.g. "Name" for x => x.Name; a value-type
        /// member boxed to object is unwrapped first.
        /// </summary>
        public static string GetMemberName<T, TProperty>(this Expression<Func<T, TProperty>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException($"The expression '{expression}' does not name a member.", nameof(expression));
        }
    }
}
