using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class EnumerationSubsetExtension
    {
        /// <summary>
        /// Gets a subset of a current IList object and if count of collection is too low, null will be returned.
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="source"></param>
        /// <param name="convertItemFunc"></param>
        /// <returns></returns>
        public static IEnumerable<TTarget> SubsetOrNull<TSource, TTarget>(this IEnumerable source, Func<TSource, TTarget> convertItemFunc)
        {
            // Items not of TSource are dropped by OfType before the empty check, so a list holding
            // only other types returns null.
            if (source == null)
            {
                return null;
            }

            return source.OfType<TSource>().SubsetOrNull(convertItemFunc);
        }

        /// <summary>
        /// Gets a subset of a current IList object and if count of collection is too low, null will be returned.
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="source"></param>
        /// <param name="convertItemFunc"></param>
        /// <returns></returns>
        public static IEnumerable<TTarget> SubsetOrNull<TSource, TTarget>(this IEnumerable<TSource> source, Func<TSource, TTarget> convertItemFunc)
        {
            // Returns null rather than an empty sequence, so callers can tell "nothing" from
            // "some"; the conversion is deferred until enumeration.
            if (source == null || !source.Any())
            {
                return null;
            }

            return source.Select(convertItemFunc);
        }
    }
}
