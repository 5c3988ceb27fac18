using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A query built step by step without the static instance type. ExpressionStep builds the
/// boolean body; TypeExpressions holds one parameter per instance type used by the steps.
/// </summary>
public class TsfQueryExpression
{
    public Dictionary<Type, ParameterExpression> TypeExpressions { get; } = new Dictionary<Type, ParameterExpression>();

    public Func<TsfQueryExpression, Expression> ExpressionStep { get; set; }

    /// <summary>
    /// Builds the body and turns it into a predicate on <typeparamref name="T"/>; the body must
    /// only use the parameter of T.
    /// </summary>
    public Expression<Func<T, bool>> PreCompile<T>()
    {
        var body = ExpressionStep(this);
        if (!TypeExpressions.TryGetValue(typeof(T), out var parameter))
        {
            parameter = Expression.Parameter(typeof(T));
            TypeExpressions.Add(typeof(T), parameter);
        }

        return Expression.Lambda<Func<T, bool>>(body, parameter);
    }
}
