/*
 * Null-to-empty helpers: each overload returns its argument unchanged when it is non-null, and
 * otherwise a new empty Collection or an empty sequence, so callers can iterate without null
 * checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EnsureThat;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class ArrayExtensions
    {
        public static ICollection<T> AsEmptyInsteadOfNull<T>(this ICollection<T> array) where T : class
        {
            return array ?? new Collection<T>();
        }

        public static IEnumerable<T> AsEmptyInsteadOfNull<T>(this IEnumerable<T> enumerable) where T : class
        {
            return enumerable ?? Enumerable.Empty<T>();
        }
    }
}
