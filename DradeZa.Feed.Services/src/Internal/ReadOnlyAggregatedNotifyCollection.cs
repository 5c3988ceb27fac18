/*
 * Presents several notify collections as one flat read-only collection and relays each source's
 * change events with indices shifted into the combined order. Per source it keeps a list copy,
 * updated on every event, from which it finds positions and removed items. A source's offset is
 * the sum of the live counts of the sources before it. Event handling, counting, enumeration and
 * disposal all take one lock object, and disposal unsubscribes and sets flags that make late
 * events be ignored.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal
{
    public class ReadOnlyAggregatedNotifyCollection<TReadOnly>:IReadOnlyNotifyCollection<TReadOnly>
        where TReadOnly : class
    {
        private readonly IEnumerable<IReadOnlyNotifyCollection<TReadOnly>> _aggregatedNotifyCollections;
        /// <summary>
        /// Keyed by the source collection object itself; the copy is taken at construction and then
        /// changed in step with each relayed event.
        /// </summary>
        private readonly IDictionary<object, IList<TReadOnly>> _listCache;
        private readonly object _syncRoot;
        /// <summary>
        /// Set under the lock during disposal so any change event still arriving is dropped.
        /// </summary>
        private bool _isDisposing;
        private bool _isDisposed;

        public ReadOnlyAggregatedNotifyCollection(IEnumerable<IReadOnlyNotifyCollection<TReadOnly>> aggregatedNotifyCollections)
        {
            _listCache = new Dictionary<object, IList<TReadOnly>>();
            _syncRoot = new object();
            _aggregatedNotifyCollections = aggregatedNotifyCollections;
            
            foreach (IReadOnlyNotifyCollection<TReadOnly> notifyCollection in _aggregatedNotifyCollections)
            {
                notifyCollection.CollectionChanged += NotifyCollectionOnCollectionChanged;
                // Dictionary keys must be unique, so a source listed twice makes this Add throw.
                _listCache.Add(notifyCollection, notifyCollection.ToList());
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Sums the live Counts of the sources ahead of the sender in enumeration order; sources of
        /// 3, 2 and 4 items give offsets 0, 3 and 5, and a sender not in the list gets the total.
        /// Monitor locks are reentrant, so calling this from the handler, which already holds the
        /// lock, does not block.
        /// </summary>
        private int GetStartIndex(object source)
        {
            int sum = 0;
            
            lock (_syncRoot)
            {
                foreach (IReadOnlyNotifyCollection<TReadOnly> notifyCollection in _aggregatedNotifyCollections)
                {
                    if (notifyCollection == source)
                        break;

                    sum += notifyCollection.Count;
                }

                return sum;
            }
        }

        private IList<TReadOnly> GetCachedList(object key)
        {
            lock (_syncRoot)
            {
                return _listCache[key];
            }
        }
        
        private void NotifyCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            lock (_syncRoot)
            {
                if (_isDisposing || _isDisposed)
                    return;

                int startIndex = GetStartIndex(sender);
                IList<TReadOnly> cachedList = GetCachedList(sender);

                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Index -1 means no position was given, so the items are treated as
                        // appended: with offset 3 and a cache of 2 items the combined index is 5.
                        // When the combined Count reads zero, index 0 is reported instead.
                        if (e.NewStartingIndex == -1)
                        {
                            bool firstItemAdded = Count == 0;
                            startIndex += cachedList.Count;
                            
                            foreach (TReadOnly v in e.NewItems.OfType<TReadOnly>())
                                cachedList.Add(v);

                            if (firstItemAdded)
                                FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, 0));
                            else
                                FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, startIndex));
                        }
                        else
                        {
                            // Inserting in reverse at one position leaves the new items in their
                            // original order starting at NewStartingIndex.
                            foreach (TReadOnly v in e.NewItems.OfType<TReadOnly>().Reverse())
                                cachedList.Insert(e.NewStartingIndex, v);
                            
                            FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, startIndex + e.NewStartingIndex));
                        }
                        break;
                    
                    case NotifyCollectionChangedAction.Move:
                        // ToList fixes the moved block before the cache is changed; each item is
                        // removed and reinserted at NewStartingIndex in reverse, so the block
                        // keeps its order there.
                        foreach (TReadOnly v in cachedList.Skip(e.OldStartingIndex).Take(e.OldItems.Count).Reverse().ToList())
                        {
                            cachedList.Remove(v);
                            cachedList.Insert(e.NewStartingIndex, v);
                        }
                        
                        // A move stays inside one source, so both the new and old indices shift by
                        // the same offset.
                        FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, startIndex + e.NewStartingIndex, startIndex + e.OldStartingIndex));
                        break;
                    
                    case NotifyCollectionChangedAction.Remove:
                    {
                        // An empty removal changes nothing and is not relayed.
                        if (e.OldItems.Count == 0)
                            break;
                        
                        int index = e.OldStartingIndex;
                        List<TReadOnly> oldItems = e.OldItems.OfType<TReadOnly>().ToList();

                        // Without a given position, the cached index of the first removed item is
                        // used; it must be read before the items are removed below.
                        if (index == -1)
                            index = cachedList.IndexOf(oldItems.First());
                        
                        foreach (TReadOnly v in oldItems) 
                            cachedList.Remove(v);
                        
                        FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.OldItems, startIndex + index));
                        break;
                    }
                    case NotifyCollectionChangedAction.Replace:
                        // Each old item is removed at its position and the matching new item
                        // inserted at the corresponding new position, one pair at a time.
                        for (int index = 0; index < e.OldItems.Count; index++)
                        {
                            cachedList.RemoveAt(index + e.OldStartingIndex);
                            cachedList.Insert(index + e.NewStartingIndex, (TReadOnly)e.NewItems[index]);
                        }
                        
                        FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.OldItems, e.NewStartingIndex + startIndex));
                        break;
                    
                    case NotifyCollectionChangedAction.Reset:
                        // If the whole aggregate is empty the reset is relayed as is; otherwise
                        // only this source's slice is gone, so listeners get a Remove of its
                        // cached items at its offset and keep the other sources' items.
                        if (Count == 0)
                        {
                            cachedList.Clear();
                            FireCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action));
                        }
                        else
                        {
                            List<TReadOnly> v = cachedList.ToList();
                            cachedList.Clear();
                            
                            FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, v, startIndex));
                        }
                        break;
                    
                    default: return;
                }
            }
        }
        
        public IEnumerator<TReadOnly> GetEnumerator()
        {
            lock (_syncRoot)
            {
                // The enumerator's constructor lists the Select result at once, so every source
                // enumerator is created while the lock is held; it needs at least one source.
                return new ReadOnlyAggregatedEnumerator<TReadOnly>(_aggregatedNotifyCollections.Select(x => x.GetEnumerator()));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        
        /// <summary>
        /// Running under the lock means a concurrent change event either finishes first or sees the
        /// flags and returns; the caches are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                _isDisposing = true;
                if (disposing)
                {
                    foreach (IReadOnlyNotifyCollection<TReadOnly> collection in _aggregatedNotifyCollections)
                        collection.CollectionChanged -= NotifyCollectionOnCollectionChanged;
                }
                _isDisposed = true;
            }
        }

        public int Count
        {
            get
            {
                lock (_syncRoot)
                {
                    // Uses the sources' live counts, not the cached lists.
                    return _aggregatedNotifyCollections.Sum(x => x.Count);
                }
            }
        }
    }
}
