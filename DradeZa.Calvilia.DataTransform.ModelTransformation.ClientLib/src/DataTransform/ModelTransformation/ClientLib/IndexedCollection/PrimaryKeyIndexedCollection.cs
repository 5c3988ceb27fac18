using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.IndexedCollection
{
    /// <summary>
    /// A indexed collection wrapper around an underlying observable collection. It provides fast index-based access to members of collection.
    /// <para>Objects in the original collextion are indexed by its key (given by keyAccessor). Each key may be used by a single object only.</para>
    /// <para>
    /// Automatic reindexing: when a object in the underlying collection changes a property which makes part of Key, the object is
    /// automatically re-indexed by its new key.
    /// </para>
    /// </summary>
    /// <typeparam name="TKey">The key type</typeparam>
    /// <typeparam name="TValue">The objects contained in the original collection. Must implement <see cref="INotifyPropertyChanged"/></typeparam>
    /// <typeparam name="TCollection">The type of original collection. Must implement <see cref="INotifyCollectionChanged"/></typeparam>
    public class PrimaryKeyIndexedCollection<TKey, TValue, TCollection> :
        IReadOnlyDictionary<TKey, TValue>, IDisposable
        where TValue : class, INotifyPropertyChanged
        where TCollection : ICollection<TValue>, INotifyCollectionChanged
    {
        private readonly Func<TValue, TKey> _keyAccessor;
        private readonly HashSet<string> _keyPropertyNames;
        /// <summary>
        /// One item per key; a key collision throws instead of grouping.
        /// </summary>
        private readonly Dictionary<TKey, TValue> _cache;
        private readonly Dictionary<TValue, TKey> _reverseCache;
        private readonly object _dictionariesModificationLock;
        private readonly TCollection _underlyingCollection;
        /// <summary>
        /// Kept as a field so Index can compare the instance already holding a key by reference.
        /// </summary>
        private readonly ReferenceEqualityComparer<TValue> _referenceEqualityComparer;

        /// <summary>
        /// Creates a new <see cref="PrimaryKeyIndexedCollection{TKey,TValue,TCollection}"/> instance 
        /// </summary>
        /// <param name="underlyingCollection">The collection that shall be indexed. This instance must not be modified any more. </param>
        /// <param name="keyAccessor">A function that is used to infer an object's index. All calls to this function on a specific instance should produce the same result. Therefore, the functin has to be stateless to some extent.</param>
        /// <param name="keyPropertyNames">Names of the public properties that make part of the key. The collection is re-indexed on the INotifyCollectionChanged events of the indexed collection; in addition, property changed events of the specified properties result in a re-index of the changed item.</param>
        public PrimaryKeyIndexedCollection(TCollection underlyingCollection, Func<TValue, TKey> keyAccessor, params string[] keyPropertyNames)
        {
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
            Guard.ArgumentNotNull(keyAccessor, nameof(keyAccessor));
            if (keyPropertyNames.Length > 0)
            {
                foreach (var propertyName in keyPropertyNames)
                {
                    Guard.ArgumentNotNullOrEmpty(propertyName, "'element of keyPropertyNames'");
                    if (typeof(TValue).GetProperty(propertyName) == null)
                    {
                        throw new ArgumentException($"Property '{propertyName}' is not a public property of class '{typeof(TValue).Name}'");
                    }
                }
            }

            _dictionariesModificationLock = new object();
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

            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;

            _cache = new Dictionary<TKey, TValue>();
            _referenceEqualityComparer = new ReferenceEqualityComparer<TValue>();
            _reverseCache = new Dictionary<TValue, TKey>(_referenceEqualityComparer);

            Index(_underlyingCollection);
        }

        private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Index(e.NewItems.OfType<TValue>());
                    break;

                case NotifyCollectionChangedAction.Remove:
                    DeIndex(e.OldItems.OfType<TValue>());
                    break;

                case NotifyCollectionChangedAction.Replace:
                    DeIndex(e.OldItems.OfType<TValue>());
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
            var key = _keyAccessor(item);
            lock (_dictionariesModificationLock)
            {
                // An existing key is accepted only when it maps to this same instance, which makes
                // re-indexing idempotent. A different instance with the same key throws.
                if (_cache.TryGetValue(key, out var oldItem))
                {
                    if (!_referenceEqualityComparer.Equals(item, oldItem))
                    {
                        // The throw happens inside Index(IEnumerable), so items earlier in the
                        // same batch stay indexed and later ones are skipped.
                        throw new InvalidOperationException("An item is already registered with the key");
                    }
                }
                else
                {
                    _cache.Add(key, item);
                    _reverseCache[item] = key;
                }

            }

            // The handler is attached after the lock and even when the item was already present;
            // the detach inside AttachPropertyChanged prevents duplicates.
            AttachPropertyChanged(item);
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
            DetachPropertyChanged(item);
            lock (_dictionariesModificationLock)
            {
                if (_reverseCache.TryGetValue(item, out var key))
                {
                    // Removes by the stored key, not a recomputed one, so a changed key property
                    // still finds the old entry.
                    _cache.Remove(key);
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
            if (_keyPropertyNames.Contains(e.PropertyName) && sender is TValue item)
            {
                // If the new key is already used by another item, Index throws after DeIndex has
                // run, and the item is left out of the index. Its handler is attached again so a
                // later key change re-indexes it.
                DeIndex(item);
                try
                {
                    Index(item);
                }
                catch (InvalidOperationException)
                {
                    AttachPropertyChanged(item);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets an enumerator that enumerates all keys together with their TValue instance
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/></returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Returns the live dictionary enumerator; changes to the collection during enumeration
            // invalidate it.
            return _cache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_cache).GetEnumerator();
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
        /// Tries to get the item for a specific index key.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The item associated with the key, or null if the key could not be found in the collection</param>
        /// <returns>True, if the key was found, false otherwise</returns>
        /// <exception cref="ArgumentNullException">key was null</exception>
        /// <exception cref="InvalidOperationException">key could not be evaluated</exception>
        public bool TryGetValue(TKey key, out TValue value)
        {
            Guard.ArgumentNotNull(key, nameof(key));

            return _cache.TryGetValue(key, out value);
        }

        public TValue this[TKey key]
        {
            get
            {
                Guard.ArgumentNotNull(key, nameof(key));

                return _cache[key];
            }
        }

        public IEnumerable<TKey> Keys => _cache.Keys;

        public IEnumerable<TValue> Values => _cache.Values;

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
                foreach (var item in _underlyingCollection)
                {
                    DetachPropertyChanged(item);
                }
            }
        }
    }

    [ExcludeFromCodeCoverage]
    class ReferenceEqualityComparer<T> : EqualityComparer<T> where T : class
        {
            public override bool Equals(T x, T y)
            {
                return ReferenceEquals(x, y);
            }

            public override int GetHashCode(T obj)
            {
                // Uses the identity hash and ignores any overridden GetHashCode, to match
                // ReferenceEquals.
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
}
