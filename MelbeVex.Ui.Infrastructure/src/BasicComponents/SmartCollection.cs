/*
 * Extends ObservableCollection with bulk operations that write to the inner Items list directly,
 * which raises no per-item notifications, and then announce the whole change at once with a single
 * Reset. Reset, ResetAndSort and Sort all end in AddRange, so every bulk change is seen by
 * listeners as one refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public class SmartCollection<T> : ObservableCollection<T>
    {
        public SmartCollection() { }

        public SmartCollection(IEnumerable<T> collection) : base(collection) { }

        public SmartCollection(List<T> list) : base(list) { }

        public void AddRange(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                Items.Add(item);
            }

            // These three notifications are the only ones raised for the batch, so bindings reread
            // Count, the indexer and the whole list; they are raised even when the range is empty.
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range)
        {
            // The clear raises nothing itself; the Reset raised by AddRange covers it.
            Items.Clear();
            AddRange(range);
        }

        public void ResetAndSort<TKey>(IEnumerable<T> source, Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            T[] sourceElements;
            // ToArray copies the sorted elements before Reset clears Items, which matters when
            // Sort passes this collection as the source: otherwise clearing would empty the
            // sequence still being read.
            if (comparer == null)
            {
                sourceElements = source.OrderBy(keySelector).ToArray();
            }
            else
            {
                sourceElements = source.OrderBy(keySelector, comparer).ToArray();
            }

            Reset(sourceElements);
        }

        /// <summary>
        /// Sorts the collection - and supports comparer for element members that implent <see cref="IComparable{T}"/> (e.g. auto comparing for strings).
        /// </summary>
        /// <param name="keySelector">Keyselectoer for sorting.</param>
        /// <param name="comparer">Comparer for the selector.</param>
        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer = null) => ResetAndSort(this, keySelector, comparer);
    }
}
