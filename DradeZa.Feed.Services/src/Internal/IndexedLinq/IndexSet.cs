using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  /// <summary>
  /// A queryable view of a sample sequence with one index per specified property. A query whose
  /// predicate is, or contains through AndAlso, an equality test on an indexed property reads the
  /// candidates from that index and checks them against the whole predicate; any other query
  /// scans the source. Each query reports how it ran as an execution plan.
  /// </summary>
  internal class IndexSet<T> : IIndexedList<T>, IEnumerable<T>
  {
    private readonly IIndexSpecification<T> _indexSpecification;
    private readonly IExecutionPlanBuilder _executionPlanBuilder;
    private readonly ParameterExpression _parameter = Expression.Parameter(typeof(T), "item");

    public IndexSet(IEnumerable<T> source, IIndexSpecification<T> indexSpecification, IExecutionPlanBuilder executionPlanBuilder)
    {
      Source = source ?? Enumerable.Empty<T>();
      _indexSpecification = indexSpecification;
      _executionPlanBuilder = executionPlanBuilder;
      IndexDictionary = new Dictionary<string, IIndex<T>>();
      SetupIndices(Source);
    }

    protected IEnumerable<T> Source { get; }

    protected Dictionary<string, IIndex<T>> IndexDictionary { get; }

    /// <summary>
    /// Builds an index for every specified property that T has.
    /// </summary>
    protected void SetupIndices(IEnumerable<T> source)
    {
      var items = source.ToList();
      foreach (var propertyName in _indexSpecification?.IndexedProperties ?? Enumerable.Empty<string>())
      {
        var property = typeof(T).GetProperty(propertyName);
        if (property == null || IndexDictionary.ContainsKey(propertyName))
        {
          continue;
        }

        IndexDictionary.Add(propertyName, new PropertyIndex<T>(property, items, _executionPlanBuilder));
      }
    }

    public IEnumerable<T> Where(Expression<Func<T, bool>> predicate, out IExecutionPlan executionPlan)
    {
      var stopwatch = Stopwatch.StartNew();
      var compiled = predicate.Compile();
      var parameter = predicate.Parameters[0];

      IExecutionStep indexStep;
      var candidates = FindThroughIndex(predicate.Body, parameter, out indexStep);
      List<T> result;
      IExecutionStep rootStep;

      if (candidates == null)
      {
        result = Source.Where(compiled).ToList();
        stopwatch.Stop();
        rootStep = _executionPlanBuilder.CreateAggregationStep(predicate.Body.NodeType, stopwatch.Elapsed);
      }
      else
      {
        result = candidates.Where(compiled).ToList();
        stopwatch.Stop();
        rootStep = predicate.Body.NodeType == ExpressionType.Equal
          ? indexStep
          : _executionPlanBuilder.CreateAggregationStep(predicate.Body.NodeType, stopwatch.Elapsed, indexStep);
      }

      executionPlan = _executionPlanBuilder.Compile(rootStep);
      return result;
    }

    /// <summary>
    /// The candidates of the first indexed equality test found, or null when the predicate has
    /// none that an index can answer.
    /// </summary>
    private IEnumerable<T> FindThroughIndex(Expression body, ParameterExpression parameter, out IExecutionStep executionStep)
    {
      executionStep = null;
      if (body is BinaryExpression binary)
      {
        if (binary.NodeType == ExpressionType.Equal &&
            IndexedLinqExpressions.TryGetMemberAndValue(binary, parameter, out var memberName, out var value) &&
            IndexDictionary.TryGetValue(memberName, out var index))
        {
          var clause = Expression.Lambda<Func<T, bool>>(binary, parameter);
          return index.WhereThroughIndex(clause, out executionStep);
        }

        if (binary.NodeType == ExpressionType.AndAlso)
        {
          return FindThroughIndex(binary.Left, parameter, out executionStep)
                 ?? FindThroughIndex(binary.Right, parameter, out executionStep);
        }
      }

      return null;
    }

    public BinaryExpression CreateEqualsExpression(string propertyName, object value)
    {
      var property = Expression.Property(_parameter, propertyName);
      return Expression.Equal(property, Expression.Constant(value, property.Type));
    }

    public LambdaExpression CreateLambdaExpression(BinaryExpression expression) =>
      Expression.Lambda<Func<T, bool>>(expression, _parameter);

    public IEnumerable Where(LambdaExpression predicate) =>
      Where((Expression<Func<T, bool>>)predicate, out _);

    public IEnumerator<T> GetEnumerator() => Source.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
