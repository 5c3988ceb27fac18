using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.IndexedCollection
{
    /// <summary>
    /// A indexed collection wrapper around an underlying observable collection. It provides fast index-based access to members of collection.
    /// <para>Objects in the original collextion are indexed by its key (given by keyAccessor). Multiple objects may have same key.</para>
    /// <para>
    /// Automatic reindexing: when a object in the underlying collection changes a property which makes part of Key, the object is
    /// automatically re-indexed by its new key.
    /// </para>
    /// </summary>
    /// <typeparam name="TKey">The key type</typeparam>
    /// <typeparam name="TValue">The objects contained in the original collection. Must implement <see cref="INotifyPropertyChanged"/></typeparam>
    /// <typeparam name="TCollection">The type of original collection. Must implement <see cref="INotifyCollectionChanged"/></typeparam>
    public class FieldsIndexedCollection<TKey, TValue, TCollection> :
        IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>, IDisposable
        where TValue : class, INotifyPropertyChanged
        where TCollection : ICollection<TValue>, INotifyCollectionChanged
    {
        private readonly Func<TValue, TKey> _keyAccessor;
        private readonly HashSet<string> _keyPropertyNames;
        /// <summary>
        /// Each key holds a mutable list plus a read-only view of that same list. Callers get the
        /// view, so lists they already hold stay current when items are added or removed under that
        /// key.
        /// </summary>
        private readonly Dictionary<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>> _cache;
        /// <summary>
        /// Maps each item to the key it was indexed under. This is needed because a key property
        /// may already have changed when the item is de-indexed, so the key cannot be recomputed.
        /// It uses reference identity, so two equal but distinct items are both indexed.
        /// </summary>
        private readonly Dictionary<TValue, TKey> _reverseCache;
        private readonly object _dictionariesModificationLock;
        private readonly TCollection _underlyingCollection;

        /// <summary>
        /// Creates a new <see cref="FieldsIndexedCollection{TKey, TValue, TCollection}"/> instance 
        /// </summary>
        /// <param name="underlyingCollection">The collection that shall be indexed. This instance must not be modified any more. </param>
        /// <param name="keyAccessor">A function that is used to infer an object's index. All calls to this function on a specific instance should produce the same result. Therefore, the functin has to be stateless to some extent.</param>
        /// <param name="keyPropertyNames">Names of the public properties that make part of the key. The collection is re-indexed on the INotifyCollectionChanged events of the indexed collection; in addition, property changed events of the specified properties result in a re-index of the changed item.</param>
        public FieldsIndexedCollection(TCollection underlyingCollection, Func<TValue, TKey> keyAccessor, params string[] keyPropertyNames)
        {
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
            Guard.ArgumentNotNull(keyAccessor, nameof(keyAccessor));
            if (keyPropertyNames.Length > 0)
            {
                foreach (var propertyName in keyPropertyNames)
                {
                    // Names are checked at construction so a misspelled key property fails at once
                    // instead of quietly never re-indexing.
                    Guard.ArgumentNotNullOrEmpty(propertyName, "'element of keyPropertyNames'");
                    if (typeof(TValue).GetProperty(propertyName) == null)
                    {
                        throw new ArgumentException($"Property '{propertyName}' is not a public property of class '{typeof(TValue).Name}'");
                    }
                }
            }

            _dictionariesModificationLock = new object();
            // Selector failures are rethrown as InvalidOperationException with the original kept
            // as the inner exception.
            _keyAccessor = (TValue obj) =>
            {
                try
                {
                    return keyAccessor(obj);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("The execution of the 'keyAccessor' function has caused an exception to be thrown.", ex);
                }
            };
            _keyPropertyNames = new HashSet<string>(keyPropertyNames);
            _underlyingCollection = underlyingCollection;

            // The handler is attached before the initial Index; this relies on no changes arriving
            // during construction.
            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;

            _cache = new Dictionary<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>>();
            _reverseCache = new Dictionary<TValue, TKey>(new ReferenceEqualityComparer<TValue>());

            Index(_underlyingCollection);
        }

        private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // NewItems and OldItems are assumed non-null for these actions, as
                    // INotifyCollectionChanged provides them.
                    Index(e.NewItems.OfType<TValue>());
                    break;

                case NotifyCollectionChangedAction.Remove:
                    DeIndex(e.OldItems.OfType<TValue>());
                    break;

                case NotifyCollectionChangedAction.Replace:
                    DeIndex(e.OldItems.OfType<TValue>());
                    // Old items are removed before new ones are indexed, so an item that replaces
                    // itself ends up indexed again.
                    Index(e.NewItems.OfType<TValue>());
                    break;

                case NotifyCollectionChangedAction.Reset:
                    Reset();
                    break;

                case NotifyCollectionChangedAction.Move:
                    // this has no effect on this collection
                    break;

                default:
                    break;
            }
        }

        private void Reset()
        {
            lock (_dictionariesModificationLock)
            {
                foreach (var item in _reverseCache.Keys)
                {
                    DetachPropertyChanged(item);
                }
                _cache.Clear();
                _reverseCache.Clear();
                // The index is rebuilt. Property handlers on previously indexed items were
                // detached above and are attached again for items still in the collection.
                Index(_underlyingCollection);
            }
        }

        private void Index(IEnumerable<TValue> items)
        {
            lock (_dictionariesModificationLock)
            {
                foreach (var item in items)
                {
                    Index(item);
                }
            }
        }

        private void Index(TValue item)
        {
            // The key is computed outside the lock, so a throwing accessor leaves the index
            // unchanged.
            var key = _keyAccessor(item);
            lock (_dictionariesModificationLock)
            {
                // Reference-based membership makes a second Index of the same instance do nothing,
                // for example a repeated Add event.
                if (!_reverseCache.ContainsKey(item))
                {
                    Tuple<IReadOnlyList<TValue>, IList<TValue>> oneItem;
                    if (!_cache.TryGetValue(key, out oneItem))
                    {
                        var list = new List<TValue>();
                        oneItem = new Tuple<IReadOnlyList<TValue>, IList<TValue>>(new ReadOnlyCollection<TValue>(list), list);
                        _cache.Add(key, oneItem);
                    }

                    oneItem.Item2.Add(item);
                    _reverseCache[item] = key;
                    // Detach-then-attach inside AttachPropertyChanged keeps at most one handler
                    // per item.
                    AttachPropertyChanged(item);
                }
            }
        }

        private void DeIndex(IEnumerable<TValue> items)
        {
            lock (_dictionariesModificationLock)
            {
                foreach (var item in items)
                {
                    DeIndex(item);
                }
            }
        }

        private void DeIndex(TValue item)
        {
            // The handler is detached even when the item was never indexed.
            DetachPropertyChanged(item);
            lock (_dictionariesModificationLock)
            {
                if (_reverseCache.TryGetValue(item, out var key))
                {
                    var oneItem = _cache[key];
                    oneItem.Item2.Remove(item);
                    // A key is dropped once its list is empty, so Count reports only keys that
                    // have items. A view handed out earlier for that key stays empty even if the
                    // key comes back, because a fresh list is made.
                    if (oneItem.Item2.Count == 0)
                    {
                        _cache.Remove(key);
                    }

                    _reverseCache.Remove(item);
                }
            }
        }

        private void AttachPropertyChanged(TValue item)
        {
            DetachPropertyChanged(item);
            item.PropertyChanged += ItemOnPropertyChanged;
        }

        private void DetachPropertyChanged(TValue item)
        {
            item.PropertyChanged -= ItemOnPropertyChanged;
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only listed key properties trigger re-indexing. With no names given, items keep
            // their original key forever.
            if (_keyPropertyNames.Contains(e.PropertyName) && sender is TValue item)
            {
                // De-index then index moves the item from the old key stored in the reverse map to
                // the newly computed key.
                DeIndex(item);
                Index(item);
            }
        }

        /// <summary>
        /// Gets an enumerator that enumerates all keys, containing a read-only list of TValue instances
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/></returns>
        public IEnumerator<KeyValuePair<TKey, IReadOnlyList<TValue>>> GetEnumerator()
        {
            // Iterates the live dictionary; changing the index during enumeration invalidates the
            // enumerator.
            return new TransformingEnumerator<KeyValuePair<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>>, KeyValuePair<TKey, IReadOnlyList<TValue>>>(_cache,
                pair =>
                {
                    return new KeyValuePair<TKey, IReadOnlyList<TValue>>(pair.Key, pair.Value.Item1);
                });
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => _cache.Count;

        /// <summary>
        /// Checks if an index key is used for items
        /// </summary>
        /// <param name="key">The index key</param>
        /// <returns>True, if key is present in index, false otherwise</returns>
        /// <exception cref="ArgumentNullException">key is null</exception>
        /// <exception cref="InvalidOperationException">key could not be evaluated</exception>
        public bool ContainsKey(TKey key)
        {
            Guard.ArgumentNotNull(key, nameof(key));
            return _cache.ContainsKey(key);
        }

        /// <summary>
        /// Tries to get a read-only list for a specific index key. The list provided will automatically be updated when this collection
        /// changes.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">A read-only list associated with the key, or null if the key could not be found in the collection</param>
        /// <returns>True, if the key was found, false otherwise</returns>
        /// <exception cref="ArgumentNullException">key was null</exception>
        /// <exception cref="InvalidOperationException">key could not be evaluated</exception>
        public bool TryGetValue(TKey key, out IReadOnlyList<TValue> value)
        {
            Guard.ArgumentNotNull(key, nameof(key));

            var result = _cache.TryGetValue(key, out var item);
            value = result ? item.Item1 : null;
            return result;
        }

        public IReadOnlyList<TValue> this[TKey key]
        {
            get
            {
                Guard.ArgumentNotNull(key, nameof(key));

                return _cache[key].Item1;
            }
        }

        public IEnumerable<TKey> Keys => _cache.Keys;

        public IEnumerable<IReadOnlyList<TValue>> Values => _cache.Select(oneItem => oneItem.Value.Item1);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _underlyingCollection.CollectionChanged -= UnderlyingCollectionOnCollectionChanged;
                // Detaches only from items still in the collection. Items removed earlier were
                // detached in DeIndex.
                foreach (var item in _underlyingCollection)
                {
                    DetachPropertyChanged(item);
                }
            }
        }
    }
}
