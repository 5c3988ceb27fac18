/*
 * Keeps two process-wide lookup tables from element abbreviation to element type, one for single
 * skating and one for synchronized skating. Writers add or clear entries and readers take sorted
 * snapshots. Both tables are static ConcurrentDictionary instances, so they last for the whole
 * process and several threads may add, clear and read at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.Helpers
{
    /// <summary>
    /// The element types of every element that the element cache loaded, by abbreviation; filled
    /// and cleared by <see cref="ElementCache" />, read by the scoring interface.
    /// </summary>
    public static class ElementTypeExtension
    {
        private static readonly ConcurrentDictionary<string, SkatingElementType> SkatingElements = new ConcurrentDictionary<string, SkatingElementType>();
        private static readonly ConcurrentDictionary<string, SynchronizedSkatingElementType> SynchronizedElements = new ConcurrentDictionary<string, SynchronizedSkatingElementType>();

        /// <summary>
        /// Null or empty abbreviations and a null type are ignored. A repeated abbreviation
        /// overwrites the old entry, so adding "3A" twice keeps the second type.
        /// </summary>
        public static void AddSkatingElement(string abbreviation, SkatingElementType? type)
        {
            if (!string.IsNullOrEmpty(abbreviation) && type.HasValue)
            {
                SkatingElements[abbreviation] = type.Value;
            }
        }

        public static void AddSynchronizedElement(string abbreviation, SynchronizedSkatingElementType? type)
        {
            if (!string.IsNullOrEmpty(abbreviation) && type.HasValue)
            {
                SynchronizedElements[abbreviation] = type.Value;
            }
        }

        public static void ClearSkatingElements()
        {
            SkatingElements.Clear();
        }

        public static void ClearSynchronizedElements()
        {
            SynchronizedElements.Clear();
        }

        public static List<Tuple<string, SkatingElementType>> GetAllSkatingElementTypes()
        {
            // Builds a new list sorted by abbreviation with the default string comparer, so later
            // adds or clears do not change a list already returned; an empty table gives an empty
            // list.
            return SkatingElements.OrderBy(pair => pair.Key).Select(pair => Tuple.Create(pair.Key, pair.Value)).ToList();
        }

        public static List<Tuple<string, SynchronizedSkatingElementType>> GetAllSynchronizedElementTypes()
        {
            return SynchronizedElements.OrderBy(pair => pair.Key).Select(pair => Tuple.Create(pair.Key, pair.Value)).ToList();
        }
    }
}
