/*
 * Looks up a key in a read-only string dictionary using a comparison the caller chooses, so keys
 * that differ only in case can match. A null dictionary or a missing key gives defaultValue, and
 * entries whose key is null never match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class DictionaryExtensions
    {
        public static string GetOrDefault(this IReadOnlyDictionary<string, string> dictionary, string key, StringComparison comparisonType, string defaultValue = null)
        {
            if (dictionary is null) return defaultValue;

            var valuesFound = dictionary
                .Where(p => p.Key?.Equals(key, comparisonType) ?? false)
                .Select(p => p.Value)
                .ToList();
            if (!valuesFound.Any()) return defaultValue;
            // With OrdinalIgnoreCase, the keys Id and ID both match id, so the lookup throws
            // instead of picking one of them.
            if (valuesFound.Count > 1) throw new ArgumentException($@"Key {key} is more than once present in dictionary.");

            return valuesFound[0];
        }
    }
}
