using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Base.Utility
{
    [GeneratedCode("Utility", "1.0")]
    [ExcludeFromCodeCoverage]
    internal static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty(this IEnumerable source)
        {
            return source == null || !source.Cast<object>().Any();
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static string ConcatenateToString<T>(this IEnumerable<T> source, string separator = "")
        {
            string result = string.Empty;

            foreach (var item in source)
            {
                if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(separator))
                {
                    result += separator;
                }
                result += item.ToString();
            }

            return result;
        }

        public static IEnumerable<TOutput> ForEach<TInput, TOutput>(this IEnumerable<TInput> items, Func<TInput, TOutput> function, bool includeNullResults = true)
        {
            foreach (var item in items)
            {
                var result = function(item);

                if (includeNullResults || result != null)
                {
                    yield return result;
                }
            }
        }

        public static Task ForEachAsync<T>(this IEnumerable<T> items, Func<T, Task> actionAsync)
        {
            return Task.WhenAll(from item in items
                                select Task.Run(() => actionAsync(item)));
        }

        public static Task<TOutput[]> ForEachAsync<TInput, TOutput>(this IEnumerable<TInput> items, Func<TInput, Task<TOutput>> functionAsync)
        {
            return Task.WhenAll(from item in items
                                select Task.Run(() => functionAsync(item)));
        }

        public static void PartitionedForEach<T>(this IEnumerable<T> items, Action<T> action, int rangeSize = 0)
        {
            Partitioned.ForEach(items, action, rangeSize);
        }

        public static ConcurrentBag<TOutput> PartitionedForEach<TInput, TOutput>(this IEnumerable<TInput> items, Func<TInput, TOutput> function,
                                                                                 bool includeNullResults = true, int rangeSize = 0)
        {
            return Partitioned.ForEach(items, function, includeNullResults, rangeSize);
        }

        public static IEnumerable<TResult> Combine<T1, T2, TResult>(this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2, Func<T1, T2, TResult> combiner)
        {
            using (var enumerator1 = sequence1.GetEnumerator())
                using (var enumerator2 = sequence2.GetEnumerator())
                {
                    while (enumerator1.MoveNext())
                    {
                        if (!enumerator2.MoveNext())
                        {
                            yield break;
                        }

                        yield return combiner(enumerator1.Current, enumerator2.Current);
                    }
                }
        }

        public static IEnumerable<KeyValuePair<T1, T2>> Combine<T1, T2>(this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2)
        {
            return sequence1.Combine(sequence2, (i1, i2) => new KeyValuePair<T1, T2>(i1, i2));
        }

        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<TKey> keys, IEnumerable<TValue> values)
        {
            return keys.Combine(values).ToDictionary(p => p.Key, p => p.Value);
        }

        public static IEnumerable<TEnum> DistinctBy<TItem, TEnum>(this IEnumerable<TEnum> baseEnumerable,
                                                    Func<TEnum, TItem> itemExtractionFunction)
        {
            Guard.ArgumentNotNull(baseEnumerable, "baseEnumerable");
            Guard.ArgumentNotNull(itemExtractionFunction, "itemExtractionFunction");
                
            var knownKeys = new HashSet<TItem>();
            foreach (var item in baseEnumerable.Where(enumerated => knownKeys.Add(itemExtractionFunction.Invoke(enumerated))))
            {
                yield return item;
            }
        }
    }
}
