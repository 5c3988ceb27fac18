/*
 * Treats a null sequence the same as one with no elements; Any stops after the first element.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    internal static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
            where T : class
        {
            return enumerable == null || !enumerable.Any();
        }
    }
}
