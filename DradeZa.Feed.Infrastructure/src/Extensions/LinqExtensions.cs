using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class LinqExtensions
    {
        /// <summary>
        /// Returns whether no elements match the given condition.
        /// </summary>
        /// <param name="enumerable"></param>
        /// <param name="selector">The condition.</param>
        /// <typeparam name="T"></typeparam>
        public static bool None<T>(this IEnumerable<T> enumerable, Func<T, bool> selector)
        {
            // Both checks throw on null before any enumeration takes place.
            Ensure.That(enumerable, nameof(enumerable)).IsNotNull();
            Ensure.That(selector, nameof(selector)).IsNotNull();

            return !enumerable.Any(selector);
        }

        /// <summary>
        /// Returns whether the given enumerable does not contain any elements.
        /// </summary>
        /// <param name="enumerable"></param>
        /// <typeparam name="T"></typeparam>
        public static bool None<T>(this IEnumerable<T> enumerable)
        {
            // Stops at the first element, so an infinite sequence still returns.
            Ensure.That(enumerable, nameof(enumerable)).IsNotNull();
            return !enumerable.Any();
        }

        /// <summary>
        /// Reports whether an enumeration has null items and provides an opportunity to handle them
        /// </summary>
        /// <returns>
        /// The <paramref name="enumerable"/>
        /// </returns>
        /// <param name="enumerable">
        /// The enumerable that should be checked
        /// </param>
        /// <param name="reporter">
        /// A callback action that provides the report message. May also be used for logging or similar.
        /// </param>
        /// <param name="reportMessage">
        /// The message that is being reported on the <paramref name="reporter"/> - <see cref="int"/> is the found null items.
        /// </param>
        /// <param name="omitNullItems">
        /// Whether the <paramref name="enumerable"/> should contain null items.
        /// Warning: if the collection is not an <see cref="ICollection{T}"/> then null items will be emitted.
        /// Strongly recommended to set this to true.
        /// </param>
        /// <typeparam name="T">The type of the enumerable items</typeparam>
        public static IEnumerable<T> ReportNullItems<T>(this IEnumerable<T> enumerable, Action<string> reporter, Func<int, string> reportMessage, bool omitNullItems)
            where T : class
        {
            // The method is lazy: nothing is counted or reported until the sequence is fully
            // enumerated, and an enumeration stopped early never reports.
            var foundNullItems = 0;

            foreach (var item in enumerable)
            {
                if (item == null)
                {
                    // Nulls are counted either way; the flag only decides whether they are passed
                    // on.
                    if (omitNullItems)
                    {
                        foundNullItems++;
                        continue;
                    }

                    foundNullItems++;
                }

                yield return item;
            }

            // A null message from the factory suppresses the report, and the factory is called a
            // second time for the actual call.
            if (foundNullItems > 0 && reportMessage?.Invoke(foundNullItems) is {} msg)
            {
                reporter?.Invoke(reportMessage(foundNullItems));
            }
        }
    }
}
