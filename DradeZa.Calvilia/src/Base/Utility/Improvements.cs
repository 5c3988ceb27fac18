#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

#endregion Using Directives

#region ReSharper Default Style

// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable ArrangeAttributes
// ReSharper disable ArrangingStaticMemberQualifier
// ReSharper disable BitwiseOperatorOnEnumWithoutFlags
// ReSharper disable CheckNamespace
// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable MemberHidesStaticFromOuterClass
// ReSharper disable ParameterHidesMember
// ReSharper disable PossibleMultipleEnumeration
// ReSharper disable RedundantNameQualifier
// ReSharper disable UnusedVariable
// ReSharper disable UseNameofExpression
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable MemberCanBeProtected.Local
// ReSharper disable PartialTypeWithSinglePart

#endregion ReSharper Default Style

namespace DradeZa.Calvilia.Base.Utility
{
    #region Clone

    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class Clone
    {
        public static T DeepCopy<T>(T source)
        {
            return DeepCopyBySerialization(source);
        }

        public static T DeepCopyBySerialization<T>(T obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, obj);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(memoryStream);
            }
        }

        public static T DeepCopyByReflection<T>(T source)
        {
            if (ReferenceEquals(source, null))
                return source;
            var targetType = source.GetType();
            if (targetType.IsValueType || targetType == typeof(string))
                return source;
            var result = (T)Activator.CreateInstance(targetType);
            targetType
                .GetProperties()
                .Where(property => property.CanWrite)
                .ToList()
                .ForEach(property => property.SetValue(result, DeepCopyByReflection(property.GetValue(source))));
            return result;
        }
    }

    #endregion Clone

    #region ArrayExtensions

    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class ArrayExtensions
    {
        public static T[] Add<T>(this T[] array, T value)
        {
            var length = array.Length;
            Array.Resize(ref array, length + 1);
            array[length] = value;
            return array;
        }

        public static T[] AddRange<T>(this T[] array, params T[] values)
        {
            foreach (var value in values)
            {
                array = array.Add(value);
            }
            return array;
        }

        public static void Fill<T>(this T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }

        public static void FillRandom<T>(this T[] arr)
        {
            var generator = new Random();
            for (var i = 0; i < arr.Length; i++)
            {
                arr[i] = (T)Convert.ChangeType(NextInRange(generator, typeof(T)), typeof(T));
            }
        }

        private static int NextInRange(Random generator, Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: return generator.Next(byte.MaxValue + 1);
                case TypeCode.SByte: return generator.Next(sbyte.MaxValue + 1);
                case TypeCode.Int16: return generator.Next(short.MaxValue + 1);
                case TypeCode.UInt16:
                case TypeCode.Char: return generator.Next(ushort.MaxValue + 1);
                default: return generator.Next();
            }
        }

        public static void ForEach<T>(this T[] items, Action<T> action)
        {
            for (var i = items.Length - 1; i >= 0; --i)
            {
                action(items[i]);
            }
        }

        public static IEnumerable<TOutput> ForEach<TInput, TOutput>(this TInput[] items, Func<TInput, TOutput> function, bool includeNullResults = true)
        {
            for (var i = items.Length - 1; i >= 0; --i)
            {
                var result = function(items[i]);
                if (includeNullResults || !ReferenceEquals(result, null))
                {
                    yield return result;
                }
            }
        }

        public static Task ForEachAsync<T>(this T[] items, Func<T, Task> actionAsync)
        {
            return Task.WhenAll(items.Select(item => Task.Run(() => actionAsync(item))));
        }

        public static Task<TOutput[]> ForEachAsync<TInput, TOutput>(this TInput[] items, Func<TInput, Task<TOutput>> functionAsync)
        {
            return Task.WhenAll(items.Select(item => Task.Run(() => functionAsync(item))));
        }

        public static void PartitionedForEach<T>(this T[] items, Action<T> action, int rangeSize = 0)
        {
            var partitioner = rangeSize == 0 ? Partitioner.Create(0, items.Length) : Partitioner.Create(0, items.Length, rangeSize);
            Parallel.ForEach(partitioner, range =>
            {
                var (start, end) = range;
                for (var index = start; index < end; ++index)
                {
                    action(items[index]);
                }
            });
        }

        public static ConcurrentBag<TOutput> PartitionedForEach<TInput, TOutput>(this TInput[] items, Func<TInput, TOutput> action, bool includeNullResults = true, int rangeSize = 0)
        {
            var results = new ConcurrentBag<TOutput>();
            var partitioner = rangeSize == 0 ? Partitioner.Create(0, items.Length) : Partitioner.Create(0, items.Length, rangeSize);
            Parallel.ForEach(partitioner, range =>
            {
                var (start, end) = range;
                for (var index = start; index < end; ++index)
                {
                    var result = action(items[index]);
                    if (includeNullResults || !ReferenceEquals(result, null))
                    {
                        results.Add(result);
                    }
                }
            });
            return results;
        }

        public static IEnumerable<TResult> Combine<T1, T2, TResult>(this T1[] array1, T2[] array2, Func<T1, T2, TResult> combiner)
        {
            var min = Math.Min(array1.Length, array2.Length);
            for (var index = 0; index < min; ++index)
            {
                yield return combiner(array1[index], array2[index]);
            }
        }

        public static IEnumerable<KeyValuePair<T1, T2>> Combine<T1, T2>(this T1[] array1, T2[] array2)
        {
            return Combine(array1, array2, (i1, i2) => new KeyValuePair<T1, T2>(i1, i2));
        }

        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this TKey[] keys, TValue[] values)
        {
            return keys.Combine(values).ToDictionary(p => p.Key, p => p.Value);
        }
    }

    #endregion ArrayExtensions

    #region DirectoryInfoExtensions

    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class DirectoryInfoExtensions
    {
        public static void Copy(this DirectoryInfo source, DirectoryInfo destination, bool overwrite, string filter = null, string exclude = null)
        {
            // Check if the target directory exists and create if necessary
            if (!destination.Exists)
            {
                destination.Create();
            }

            // Get Files & Copy
            foreach (FileInfo file in source.GetFiles(filter ?? "*", SearchOption.TopDirectoryOnly))
            {
                if (exclude != null && file.Name.IsLike(exclude))
                {
                    continue;
                }
                file.CopyTo(Path.Combine(destination.FullName, file.Name), overwrite);
            }

            // Get dirs, recurse
            foreach (var directory in source.GetDirectories())
            {
                Copy(directory, destination.CreateSubdirectory(directory.Name), overwrite, filter, exclude);
            }
        }

        public static void Move(this DirectoryInfo source, DirectoryInfo destination, bool overwrite)
        {
            if (overwrite && Directory.Exists(destination.FullName))
            {
                Copy(source, destination, true);
                source.Delete(true);
                return;
            }
            source.MoveTo(destination.FullName);
        }
    }

    #endregion DirectoryInfoExtensions

    #region EnumerableExtensions

    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty(this IEnumerable source)
        {
            return source == null || !source.Cast<dynamic>().Any();
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any<T>();
        }

        public static string ConcatenateToString<T>(this IEnumerable<T> source, string separator = "")
        {
            return source.Aggregate<T, string>("", (current, expression) => string.Concat(current, expression, separator));
        }

        public static IEnumerable<TOutput> ForEach<TInput, TOutput> (this IEnumerable<TInput> items, Func<TInput, TOutput> function, bool includeNullResults = true)
        {
            foreach (var item in items)
            {
                var result = function(item);
                if (includeNullResults || !ReferenceEquals(result, null))
                {
                    yield return result;
                }
            }
        }

        public static Task ForEachAsync<T>(this IEnumerable<T> items, Func<T, Task> actionAsync)
        {
            return Task.WhenAll(items.Select(item => Task.Run(() => actionAsync(item))));
        }

        public static Task<TOutput[]> ForEachAsync<TInput, TOutput>(this IEnumerable<TInput> items, Func<TInput, Task<TOutput>> functionAsync)
        {
            return Task.WhenAll(items.Select(item => Task.Run(() => functionAsync(item))));
        }

        public static void PartitionedForEach<T>(this IEnumerable<T> items, Action<T> action, int rangeSize = 0)
        {
            var partitioner = rangeSize == 0 ? Partitioner.Create(0, items.Count()) : Partitioner.Create(0, items.Count(), rangeSize);
            Parallel.ForEach(partitioner, range =>
            {
                var enumerabler = items.Skip(range.Item1).Take(range.Item2 - range.Item1).GetEnumerator();
                while (enumerabler.MoveNext())
                {
                    action(enumerabler.Current);
                }
            });
        }

        public static ConcurrentBag<TOutput> PartitionedForEach<TInput, TOutput>(this IEnumerable<TInput> items, Func<TInput, TOutput> function, bool includeNullResults = true, int rangeSize = 0)
        {
            var results = new ConcurrentBag<TOutput>();
            var partitioner = rangeSize == 0 ? Partitioner.Create(0, items.Count()) : Partitioner.Create(0, items.Count(), rangeSize);
            Parallel.ForEach(partitioner, range =>
            {
                var enumerabler = items.Skip(range.Item1).Take(range.Item2 - range.Item1).GetEnumerator();
                while (enumerabler.MoveNext())
                {
                    var result = function(enumerabler.Current);
                    if (includeNullResults || !ReferenceEquals(result, null))
                    {
                        results.Add(result);
                    }
                }
            });
            return results;
        }

        public static IEnumerable<TResult> Combine<T1, T2, TResult>(this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2, Func<T1, T2, TResult> combiner)
        {
            using (var enumerator1 = sequence1.GetEnumerator())
            using (var enumerator2 = sequence2.GetEnumerator())
            {
                var move1 = enumerator1.MoveNext() ? (bool?)true : null;
                var move2 = enumerator2.MoveNext() ? (bool?)true : null;
                while ((move1 ?? false) && (move2 ?? false))
                {
                    yield return combiner(enumerator1.Current, enumerator2.Current);
                    move1 = enumerator1.MoveNext() ? (bool?)true : null;
                    move2 = enumerator2.MoveNext() ? (bool?)true : null;
                }
            }
        }

        public static IEnumerable<KeyValuePair<T1, T2>> Combine<T1, T2> (this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2)
        {
            return sequence1.Combine(sequence2, (i1, i2) => new KeyValuePair<T1, T2>(i1, i2));
        }

        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<TKey> keys, IEnumerable<TValue> values)
        {
            return keys.Combine(values).ToDictionary(p => p.Key, p => p.Value);
        }

        public static IEnumerable<TEnum> DistinctBy<TItem, TEnum>(this IEnumerable<TEnum> baseEnumerable, Func<TEnum, TItem> itemExtractionFunction)
        {
            var knownKeys = new HashSet<TItem>();
            foreach (var element in baseEnumerable.Where(enumerated => knownKeys.Add(itemExtractionFunction(enumerated))))
            {
                yield return element;
            }
        }
    }

    #endregion EnumerableExtensions
}
