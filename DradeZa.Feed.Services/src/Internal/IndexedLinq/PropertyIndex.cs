using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  /// <summary>
  /// Index over one property: items grouped by the property value, so an equality test on that
  /// property is answered without scanning. Null values are grouped under a shared key.
  /// </summary>
  internal class PropertyIndex<T> : IIndex<T>
  {
    private static readonly object NullKey = new object();

    private readonly PropertyInfo _property;
    private readonly IExecutionPlanBuilder _executionPlanBuilder;
    private readonly Dictionary<object, List<T>> _buckets = new Dictionary<object, List<T>>();
    private int _count;

    public PropertyIndex(PropertyInfo property, IEnumerable<T> items, IExecutionPlanBuilder executionPlanBuilder)
    {
      _property = property;
      _executionPlanBuilder = executionPlanBuilder;
      foreach (var item in items ?? Enumerable.Empty<T>())
      {
        Add(item);
      }
    }

    public string PropertyName => _property.Name;

    private object KeyOf(object value) => Normalize(value) ?? NullKey;

    /// <summary>
    /// Brings a compared value to the property's type, e.g. an int compared with an enum property.
    /// </summary>
    private object Normalize(object value)
    {
      if (value == null)
      {
        return null;
      }

      var type = Nullable.GetUnderlyingType(_property.PropertyType) ?? _property.PropertyType;
      if (type.IsInstanceOfType(value))
      {
        return value;
      }

      try
      {
        return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
      }
      catch (Exception)
      {
        return value;
      }
    }

    private object KeyOfItem(T item) => KeyOf(_property.GetValue(item));

    /// <summary>
    /// Items whose property equals the value; an empty sequence when there are none.
    /// </summary>
    public IEnumerable<T> Lookup(object value) =>
      _buckets.TryGetValue(KeyOf(value), out var bucket) ? bucket.ToList() : Enumerable.Empty<T>();

    /// <summary>
    /// Answers "property == constant" clauses from the index; any other clause is rejected.
    /// </summary>
    public IEnumerable<T> WhereThroughIndex(Expression<Func<T, bool>> whereClause, out IExecutionStep executionStep)
    {
      var stopwatch = Stopwatch.StartNew();
      if (!(whereClause.Body is BinaryExpression binary) || binary.NodeType != ExpressionType.Equal ||
          !IndexedLinqExpressions.TryGetMemberAndValue(binary, whereClause.Parameters[0], out var memberName, out var value) ||
          memberName != _property.Name)
      {
        throw new NotSupportedException($"The clause {whereClause} can not be answered by the index on {_property.Name}.");
      }

      var result = Lookup(value).ToList();
      stopwatch.Stop();
      executionStep = _executionPlanBuilder.CreateMemberExecutionStep(memberName, ExpressionType.Equal, value, stopwatch.Elapsed);
      return result;
    }

    /// <summary>
    /// Re-files an item whose property value may have changed.
    /// </summary>
    public void Reset(T changedObject)
    {
      Remove(changedObject);
      Add(changedObject);
    }

    public void Add(T item)
    {
      var key = KeyOfItem(item);
      if (!_buckets.TryGetValue(key, out var bucket))
      {
        bucket = new List<T>();
        _buckets.Add(key, bucket);
      }

      bucket.Add(item);
      _count++;
    }

    /// <summary>
    /// Removes the item from its bucket, or from whichever bucket holds it when its value has
    /// changed since it was added.
    /// </summary>
    public bool Remove(T item)
    {
      if (_buckets.TryGetValue(KeyOfItem(item), out var bucket) && bucket.Remove(item))
      {
        _count--;
        return true;
      }

      foreach (var pair in _buckets)
      {
        if (pair.Value.Remove(item))
        {
          _count--;
          return true;
        }
      }

      return false;
    }

    public void Clear()
    {
      _buckets.Clear();
      _count = 0;
    }

    public bool Contains(T item) => _buckets.Values.Any(bucket => bucket.Contains(item));

    public void CopyTo(T[] array, int arrayIndex) => this.ToList().CopyTo(array, arrayIndex);

    public int Count => _count;

    public bool IsReadOnly => false;

    public IEnumerator<T> GetEnumerator() => _buckets.Values.SelectMany(bucket => bucket).ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
