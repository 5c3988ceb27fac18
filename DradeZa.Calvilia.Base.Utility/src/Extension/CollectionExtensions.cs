using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Extension
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class CollectionExtensions
    {
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            Guard.ArgumentNotNull(collection, "collection");
            Guard.ArgumentNotNull(items, "items");
            foreach (var item in items)
            {
                collection.Add(item);
            }

            return collection;
        }

        public static IEnumerable<T> RemoveWhere<T>(this ICollection<T> collection,
            Func<T, bool> removalPredicate)
        {
            var nodesToRemove = collection.Where(removalPredicate).ToList();
            foreach (var item in nodesToRemove)
            {
                collection.Remove(item);
            }

            return nodesToRemove;
        }

        public static int RemoveAll<T>(this ICollection<T> collection, T item)
        {
            var returned = RemoveWhere(collection, oneItem => Equals(oneItem, item));

            return returned is IList<T> castedList ? castedList.Count : returned.Count();
        }

        // Adds the specified item to the specified collection as long as it isn't already
        // contained in that collection
        public static void EnsureContains<T>(this ICollection<T> collection, T item)
        {
            if (!collection.Contains(item))
            {
                collection.Add(item);
            }
        }
    }
}
