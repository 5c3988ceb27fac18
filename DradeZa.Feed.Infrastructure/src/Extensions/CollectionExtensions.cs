using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class CollectionAddRangeExtensions
    {
        /// <summary>
        /// Appends the items in order to a collection that has no AddRange of its own (e.g. a bus
        /// sequence); null items throw like List.AddRange.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            foreach (var item in items)
                target.Add(item);
        }
    }
}
