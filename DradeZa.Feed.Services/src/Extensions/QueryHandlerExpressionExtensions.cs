/*
 * Builds LINQ expression trees for queries from steps that run later. A TsfQueryExpression holds
 * an ExpressionStep delegate, which builds an expression body when it is called with a
 * TsfQueryExpression, and a map from instance type to a ParameterExpression.
 * CreateCompareExpression makes a step that compares a named property of a type with a constant.
 * ConcatExpressions joins two steps with And or Or. No tree exists until a step is invoked.
 * Parameters are then created in the map of the TsfQueryExpression passed in, so one object passed
 * to the outermost step gives one shared parameter per type.
 */
using System.Linq.Expressions;
using System.Reflection;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Extensions
{
    public static class QueryHandlerExpressionExtensions
    {
        /// <summary>
        /// Reuses the parameter already stored for the type, so every reference to that type in one
        /// tree is the same ParameterExpression object. A lambda built from the body needs exactly
        /// that object as its parameter, or the reference is left unbound.
        /// </summary>
        static ParameterExpression GetOrCreateParameterExpression(this TsfQueryExpression queryExpression, Type instanceType)
        {
            if (!queryExpression.TypeExpressions.ContainsKey(instanceType))
            {
                queryExpression.TypeExpressions.Add(instanceType, Expression.Parameter(instanceType));
            }

            return queryExpression.TypeExpressions[instanceType];
        }

        public static TsfQueryExpression CreateCompareExpression(this IQueryHandler queryHandler, Type instanceType, string propertyName, ExpressionType operation, object value)
        {
            var expressionStep = new TsfQueryExpression();
            // Only the six comparison operators are accepted. Any other operator throws at once,
            // not when the step runs.
            switch (operation)
            {
                case ExpressionType.Equal:
                    // The property name and value are captured now and resolved only at
                    // invocation. Expression.Equal throws there if the constant's type differs
                    // from the property type, for example an int property compared with a long or
                    // a nullable value.
                    expressionStep.ExpressionStep = x =>
                    Expression.Equal(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                break;

                case ExpressionType.NotEqual:
                    expressionStep.ExpressionStep = x =>
                         Expression.NotEqual(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                    break;

                case ExpressionType.GreaterThan:
                    // Ordering operators need a type that defines them, so a string property
                    // throws when the step runs.
                    expressionStep.ExpressionStep = x =>
                     Expression.GreaterThan(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                    break;

                case ExpressionType.GreaterThanOrEqual:
                    expressionStep.ExpressionStep = x =>
                     Expression.GreaterThanOrEqual(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                    break;

                case ExpressionType.LessThan:
                    expressionStep.ExpressionStep = x =>
                     Expression.LessThan(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                    break;

                case ExpressionType.LessThanOrEqual:
                    expressionStep.ExpressionStep = x =>
                     Expression.LessThanOrEqual(GetComparedProperty(propertyName, x.GetOrCreateParameterExpression(instanceType)), GetCompareConstant(value));
                    break;

                default:
                    throw new NotSupportedException($"The operator {operation} is not supported here.");
            }
            return expressionStep;
        }
        
        /// <summary>
        /// Uses only the property's name, so the property is looked up again on instanceType, not
        /// on the declaring type of the PropertyInfo.
        /// </summary>
        public static TsfQueryExpression CreateCompareExpression(this IQueryHandler queryHandler, Type instanceType, PropertyInfo compareProperty, ExpressionType operation, object value)
        {
            return CreateCompareExpression(queryHandler, instanceType, compareProperty.Name, operation, value);
        }

        public static TsfQueryExpression ConcatExpressions(this TsfQueryExpression leftExpression, ExpressionType operation, TsfQueryExpression rightExpression)
        {
            var concatedExpression = new TsfQueryExpression();
            // Only And and Or are accepted. Expression.And and Expression.Or evaluate both sides
            // when compiled, unlike AndAlso and OrElse.
            switch (operation)
            {
                case ExpressionType.And:
                    concatedExpression.ExpressionStep = x =>
                    {
                        // When the step runs, the type maps of both inputs are merged into the
                        // combined expression, left first; a type already present keeps the first
                        // parameter found.
                        foreach (var typeExpression in leftExpression.TypeExpressions)
                        {
                            if (!concatedExpression.TypeExpressions.ContainsKey(typeExpression.Key))
                            {
                                concatedExpression.TypeExpressions.Add(typeExpression.Key, typeExpression.Value);
                            }
                        }

                        foreach (var typeExpression in rightExpression.TypeExpressions)
                        {
                            if (!concatedExpression.TypeExpressions.ContainsKey(typeExpression.Key))
                            {
                                concatedExpression.TypeExpressions.Add(typeExpression.Key, typeExpression.Value);
                            }
                        }

                        // Both sides get the same x, so a type used on both sides resolves through
                        // x's map to one parameter.
                        return Expression.And(leftExpression.ExpressionStep(x), rightExpression.ExpressionStep(x));
                    };
                break;

                case ExpressionType.Or:
                    concatedExpression.ExpressionStep = x =>
                    {
                        foreach (var typeExpression in leftExpression.TypeExpressions)
                        {
                            if (!concatedExpression.TypeExpressions.ContainsKey(typeExpression.Key))
                            {
                                concatedExpression.TypeExpressions.Add(typeExpression.Key, typeExpression.Value);
                            }
                        }

                        foreach (var typeExpression in rightExpression.TypeExpressions)
                        {
                            if (!concatedExpression.TypeExpressions.ContainsKey(typeExpression.Key))
                            {
                                concatedExpression.TypeExpressions.Add(typeExpression.Key, typeExpression.Value);
                            }
                        }

                        return Expression.Or(leftExpression.ExpressionStep(x), rightExpression.ExpressionStep(x));
                    };
                break;

                default:
                    throw new NotSupportedException($"The operator {operation} is not supported here.");
            }
            return concatedExpression;
        }

        /// <summary>
        /// Expression.Constant takes its type from the value's runtime type, so a null value gives
        /// a constant typed as object.
        /// </summary>
        internal static ConstantExpression GetCompareConstant(object compareValue)
        {
            return Expression.Constant(compareValue);
        }

        /// <summary>
        /// Expression.Property looks the name up on the parameter's type and throws
        /// ArgumentException when no such property exists.
        /// </summary>
        internal static MemberExpression GetComparedProperty(string comparedPropertyName, ParameterExpression typeExpression)
        {
            return Expression.Property(typeExpression, comparedPropertyName);
        }
    }
}
