/*
 * Reads a member name and a concrete value out of a binary comparison from a predicate such as p
 * => p.Id == id, so a caller can look the value up by member name. The value side is compiled and
 * run at once, so captured variables are read as they are at the time of the call. A member read
 * from anything other than the given parameter, or a value side that uses the parameter, is not
 * matched.
 */
using System.Linq.Expressions;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  internal static class IndexedLinqExpressions
  {
    /// <summary>
    /// Reads "parameter.Member == value" (either way round), where the value side does not use the
    /// parameter and is evaluated here.
    /// </summary>
    internal static bool TryGetMemberAndValue(BinaryExpression binary, ParameterExpression parameter, out string memberName, out object value)
    {
      // Tries the member on the left first, so p.Id == 5 and 5 == p.Id both give ("Id", 5).
      if (TryRead(binary.Left, binary.Right, parameter, out memberName, out value))
      {
        return true;
      }

      return TryRead(binary.Right, binary.Left, parameter, out memberName, out value);
    }

    private static bool TryRead(Expression memberSide, Expression valueSide, ParameterExpression parameter, out string memberName, out object value)
    {
      memberName = null;
      value = null;

      var member = StripConvert(memberSide) as MemberExpression;
      // Rejects member reads not taken directly from the parameter, and comparisons such as p.A ==
      // p.B, whose value side depends on the sample.
      if (member == null || member.Expression != parameter || UsesParameter(valueSide, parameter))
      {
        return false;
      }

      memberName = member.Member.Name;
      // The conversion to object boxes value types so the compiled lambda has one return type. A
      // new delegate is compiled on every call, and any exception from evaluating the value side
      // leaves this method.
      value = Expression.Lambda(Expression.Convert(valueSide, typeof(object))).Compile().DynamicInvoke();
      return true;
    }

    private static Expression StripConvert(Expression expression)
    {
      // Loops so that nested conversions such as (long)(int?)p.Id are all removed.
      while (expression is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
      {
        expression = unary.Operand;
      }

      return expression;
    }

    private static bool UsesParameter(Expression expression, ParameterExpression parameter)
    {
      var finder = new ParameterFinder(parameter);
      finder.Visit(expression);
      return finder.Found;
    }

    private sealed class ParameterFinder : ExpressionVisitor
    {
      private readonly ParameterExpression _parameter;

      public ParameterFinder(ParameterExpression parameter)
      {
        _parameter = parameter;
      }

      public bool Found { get; private set; }

      /// <summary>
      /// Marks the search as found when the exact parameter instance occurs anywhere in the visited
      /// tree.
      /// </summary>
      protected override Expression VisitParameter(ParameterExpression node)
      {
        if (node == _parameter)
        {
          Found = true;
        }

        return node;
      }
    }
  }
}
