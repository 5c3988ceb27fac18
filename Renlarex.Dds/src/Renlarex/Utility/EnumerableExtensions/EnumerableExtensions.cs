using System;
using System.Linq;
using System.Collections.Generic;

using Renlarex.Utility;

namespace Renlarex.Utility.EnumerableExtensions
{
    /// <summary>
    /// Helpers for hashing and copying sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Computes a hash code for the sequence comprised by each element hash code.
        /// </summary>
        /// <param name="sequence">The sequence</param>
        /// <returns>The hash code for the whole sequence</returns>
        /// <typeparam name="T">The type of each element in the sequence.</typeparam>
        public static int SequenceHashCode<T>(this IEnumerable<T> sequence)
        {
            // The combined hash depends on order, so the same elements in another order usually
            // hash differently.
            var combiner = new HashCode();
            foreach (T item in sequence)
            {
                // A null element throws NullReferenceException here. An empty sequence still
                // yields a hash of the empty combiner.
                combiner.Add(item.GetHashCode());
            }

            return combiner.ToHashCode();
        }

        /// <summary>
        /// Returns a list containing the elements in the collection.
        /// </summary>
        /// <param name="collection">The collection to get the elements from; if null, an empty list is returned</param>
        /// <param name="readOnly">Whether the returned list is read-only</param>
        /// <returns>A new list with the elements of the collection</returns>
        public static IList<T> CloneAsList<T>(this IEnumerable<T> collection, bool readOnly)
        {
            // A null collection gives an empty list instead of throwing.
            if (collection is object)
            {
                if (readOnly)
                {
                    // ToArray copies the elements, so later changes to the source do not show
                    // through the read-only wrapper.
                    return Array.AsReadOnly(collection.ToArray());
                }
                else
                {
                    return collection.ToList();
                }
            }
            else
            {
                if (readOnly)
                {
                    return Array.AsReadOnly(Array.Empty<T>());
                }
                else
                {
                    return new List<T>();
                }
            }
        }
    }
}
