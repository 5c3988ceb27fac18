using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Collections;

public static class EnumerableExtensions
{
    /// <summary>
    /// Runs the action on every item in order; a null sequence does nothing.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        if (source == null)
        {
            return;
        }

        foreach (var item in source)
        {
            action(item);
        }
    }
}
