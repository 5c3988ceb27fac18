namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Collections.Generic;

/// <summary>
/// An index specification defines what property should be indexed.
/// The concept of an index specification enables for an object to create a composite index.
/// E.g. indexing the ParticipantId and the TeamName. In this example we are creating a bulk index,
/// which will be kept as long as an exact item match exist.
/// </summary>
public interface IIndexSpecification
{
    /// <summary>
    /// Gets all property names, which should be taken into the index.
    /// </summary>
    IEnumerable<string> IndexedProperties { get; }
}

/// <summary>
/// An index specification defines what property should be indexed.
/// The concept of an index specification enables for an object to create a composite index.
/// E.g. indexing the ParticipantId and the TeamName. In this example we are creating a bulk index,
/// which will be kept as long as an exact item match exist.
/// </summary>
public interface IIndexSpecification<T> : IIndexSpecification
{
    /// <summary>
    /// Creates the primary key index. Index Specification can either contain primary or non primary key indexes.
    /// </summary>
    /// <returns></returns>
    bool CreatePrimaryKeyIndex();

    /// <summary>
    /// Adds the given member into the specification for indexing.
    /// </summary>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="propertyExpression">E.g. x => x.ParticipantId</param>
    /// <returns></returns>
    IIndexSpecification<T> Add<TProperty>(System.Linq.Expressions.Expression<System.Func<T, TProperty>> propertyExpression);

    /// <summary>
    /// Adds the given member into the specification for indexing.
    /// </summary>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="propertyExpression">E.g. x => x.ParticipantId</param>
    /// <returns></returns>
    IIndexSpecification<T> And<TProperty>(System.Linq.Expressions.Expression<System.Func<T, TProperty>> propertyExpression);

    /// <summary>
    /// Removes the given member from the specification.
    /// </summary>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="propertyExpression">E.g. x => x.ParticipantId</param>
    /// <returns></returns>
    IIndexSpecification<T> Remove<TProperty>(System.Linq.Expressions.Expression<System.Func<T, TProperty>> propertyExpression);
}
