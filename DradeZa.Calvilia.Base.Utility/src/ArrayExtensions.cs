using System;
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
    internal static class ArrayExtensions
    {
        public static T[] Add<T>(this T[] array, T value)
        {
            T[] values = new T[array.Length + 1];

            Array.Copy(array, values, array.Length);
            values[array.Length] = value;

            return values;
        }

        public static T[] AddRange<T>(this T[] array, params T[] values)
        {
            Guard.ArgumentNotNullOrEmpty(values, "values");

            T[] newValues = new T[array.Length + values.Length];

            Array.Copy(array, newValues, array.Length);
            Array.Copy(values, 0, newValues, array.Length, values.Length);

            return newValues;
        }

        public static void Fill<T>(this T[] arr, T value)
        {
            int len = arr.Length;

            if (len < 1000000)
            {
                for (int i = 0; i < len; i++)
                {
                    arr[i] = value;
                }
            }
            else
            {
                Partitioned.For
                    (0, len, delegate(int i) { arr[i] = value; });
            }
        }

        public static void FillRandom<T>(this T[] arr)
        {
            Type type = typeof (T);

            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = (T) RandomGenerator.GetRandomFromType(type);
            }
        }

        public static void ForEach<T>(this T[] items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        public static IEnumerable<TOutput> ForEach<TInput, TOutput>(this TInput[] items, Func<TInput, TOutput> function,
                                                                    bool includeNullResults = true)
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

        public static Task ForEachAsync<T>(this T[] items, Func<T, Task> actionAsync)
        {
            return Task.WhenAll(from item in items
                                select Task.Run(() => actionAsync(item)));
        }

        public static Task<TOutput[]> ForEachAsync<TInput, TOutput>(this TInput[] items, Func<TInput, Task<TOutput>> functionAsync)
        {
            return Task.WhenAll(from item in items
                                select Task.Run(() => functionAsync(item)));
        }

        public static void PartitionedForEach<T>(this T[] items, Action<T> action, int rangeSize = 0)
        {
            Partitioned.ForEach(items, action, rangeSize);
        }

        public static ConcurrentBag<TOutput> PartitionedForEach<TInput, TOutput>(this TInput[] items, Func<TInput, TOutput> action,
                                                                                 bool includeNullResults = true,
                                                                                 int rangeSize = 0)
        {
            return Partitioned.ForEach(items, action, includeNullResults, rangeSize);
        }

        public static IEnumerable<TResult> Combine<T1, T2, TResult>(this T1[] array1, T2[] array2,
                                                                    Func<T1, T2, TResult> combiner)
        {
            using (var enumerator1 = array1.AsEnumerable().GetEnumerator())
                using (var enumerator2 = array2.AsEnumerable().GetEnumerator())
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

        public static IEnumerable<KeyValuePair<T1, T2>> Combine<T1, T2>(this T1[] array1, T2[] array2)
        {
            return array1.Combine(array2, (i1, i2) => new KeyValuePair<T1, T2>(i1, i2));
        }

        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this TKey[] keys, TValue[] values)
        {
            return keys.Combine(values).ToDictionary(p => p.Key, p => p.Value);
        }
    }
}
