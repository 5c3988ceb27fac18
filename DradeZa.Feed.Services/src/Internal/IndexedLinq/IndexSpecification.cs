/*
 * Keeps an ordered, duplicate-free list of the names of T's members that should be indexed. Names
 * come from T's key properties or from lambdas such as p => p.Id, and Add, And and Remove return
 * this instance so calls can be chained. Every change and read takes one lock, and readers get a
 * copy, so the list can be read while another thread changes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  /// <summary>
  /// The properties of T to index, each named once.
  /// </summary>
  internal class IndexSpecification<T> : IIndexSpecification<T>
  {
    private readonly object _syncRoot = new object();
    private readonly List<string> _indexedProperties = new List<string>();

    public IEnumerable<string> IndexedProperties
    {
      get
      {
        lock (_syncRoot)
        {
          // Returns a copy so the caller can enumerate without holding the lock.
          return _indexedProperties.ToList();
        }
      }
    }

    /// <summary>
    /// Adds the key properties of T; false when T has none or all are already indexed.
    /// </summary>
    public bool CreatePrimaryKeyIndex()
    {
      // Uses |= so every key property is tried even after one is added; the result is true if at
      // least one was new.
      var added = false;
      foreach (var property in typeof(T).GetKeyProperties())
      {
        added |= AddName(property.Name);
      }

      return added;
    }

    public IIndexSpecification<T> Add<TProperty>(Expression<Func<T, TProperty>> propertyExpression)
    {
      AddName(GetPropertyName(propertyExpression));
      return this;
    }

    /// <summary>
    /// The same as Add; it reads better in a chain such as Add(p =&gt; p.A).And(p =&gt; p.B).
    /// </summary>
    public IIndexSpecification<T> And<TProperty>(Expression<Func<T, TProperty>> propertyExpression) =>
      Add(propertyExpression);

    public IIndexSpecification<T> Remove<TProperty>(Expression<Func<T, TProperty>> propertyExpression)
    {
      var name = GetPropertyName(propertyExpression);
      lock (_syncRoot)
      {
        // Removing a name that is not indexed changes nothing.
        _indexedProperties.Remove(name);
      }

      return this;
    }

    private bool AddName(string name)
    {
      lock (_syncRoot)
      {
        if (_indexedProperties.Contains(name))
        {
          return false;
        }

        _indexedProperties.Add(name);
        return true;
      }
    }

    private static string GetPropertyName<TProperty>(Expression<Func<T, TProperty>> propertyExpression)
    {
      // Strips one unary node, such as the boxing conversion in p => (object)p.Count, so the
      // member access beneath it is read.
      var body = propertyExpression.Body is UnaryExpression unary ? unary.Operand : propertyExpression.Body;
      // The member must be read directly from the lambda parameter: p => p.Id passes, while p =>
      // p.Address.City and p => 5 throw.
      if (body is MemberExpression member && member.Expression == propertyExpression.Parameters[0])
      {
        return member.Member.Name;
      }

      throw new ArgumentException($"The expression {propertyExpression} does not name a property of {typeof(T).Name}.", nameof(propertyExpression));
    }
  }
}
