using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Extension
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class CollectionExtensions
    {
        /// <summary>
        ///     Adds the range.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">Collection to be extended.</param>
        /// <param name="items">Items to add to the collection.</param>
        /// <returns>The extended collection.</returns>
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            foreach (var item in items)
            {
                collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        ///     Removes the where.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">Collection to check.</param>
        /// <param name="removalPredicate">Predicate for evaluation of items to be removed.</param>
        /// <returns>Items that could not be removed.</returns>
        public static IEnumerable<T> RemoveWhere<T>(this ICollection<T> collection, Func<T, bool> removalPredicate)
        {
            if (removalPredicate == null)
            {
                throw new ArgumentNullException(nameof(removalPredicate));
            }

            var hitList = new List<T>();
            var leftOut = new List<T>();

            foreach (var item in collection)
            {
                if (removalPredicate(item))
                {
                    hitList.Add(item);
                    continue;
                }

                leftOut.Add(item);
            }

            foreach (var removedItem in hitList)
            {
                collection.Remove(removedItem);
            }

            return leftOut;
        }

        /// <summary>
        /// Removes all.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">The collection to be worked with.</param>
        /// <param name="item">The item to be removed.</param>
        /// <returns>The number of removed items.</returns>
        public static int RemoveAll<T>(this ICollection<T> collection, T item)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            int removeCount = 0;
            while (collection.Remove(item))
            {
                removeCount++;
            }

            return removeCount;
        }

        /// <summary>
        /// Ensures the item is contained in the collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="item">The item.</param>
        public static void EnsureContains<T>(this ICollection<T> collection, T item)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (!collection.Contains(item))
            {
                collection.Add(item);
            }
        }
    }
}
