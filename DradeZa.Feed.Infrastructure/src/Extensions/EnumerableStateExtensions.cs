using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class EnumerableStateExtensions
    {
        /// <summary>
        /// True when the sequence has no items; a null sequence throws like Any does.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();
    }
}
