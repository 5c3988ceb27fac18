namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;

/// <summary>
/// Provides the capabilities of an index.
/// </summary>
/// <typeparam name="TChild"></typeparam>
internal interface IIndex<TChild> : ICollection<TChild>
{
    /// <summary>
    /// Filters the items through the index.
    /// </summary>
    /// <param name="whereClause"></param>
    /// <param name="executionStep"></param>
    /// <returns></returns>
    IEnumerable<TChild> WhereThroughIndex(Expression<Func<TChild, bool>> whereClause, out IExecutionStep executionStep);

    /// <summary>
    /// Resets the index for the given changed object.
    /// </summary>
    /// <param name="changedObject"></param>
    void Reset(TChild changedObject);
}
