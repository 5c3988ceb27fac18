using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.CollectionUtils
{
    /// <summary>
    /// Represents a read-only dictionary that watches for changes in the underlying collection.
    /// The dictionary automatically updates based on the _keyAccessor function.
    /// </summary>
    /// <typeparam name="TKey">Dictionary key type.</typeparam>
    /// <typeparam name="TValue">Dictionary value type.</typeparam>
    /// <typeparam name="TCollection">The type of collection to be observed. Must be <see cref="INotifyCollectionChanged"/> and the enumerable values must be of type <see cref="TValue"/>.</typeparam>
    public class ObservingDictionary<TKey, TValue, TCollection> : IReadOnlyDictionary<TKey, TValue>,
        IDisposable where TCollection : INotifyCollectionChanged, IReadOnlyCollection<TValue>
        where TValue : class
    {
        private readonly Func<TValue, TKey> _keyAccessor;
        private readonly Dictionary<TKey, TValue> _cache;
        private readonly object _dictionariesModificationLock = new object();
        private readonly TCollection _underlyingCollection;
        /// <summary>
        /// Duplicate detection uses reference identity, so a second item with an equal key is
        /// rejected even if it compares equal by value.
        /// </summary>
        private readonly ReferenceEqualityComparer<TValue> _referenceEqualityComparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/> class.
        /// </summary>
        /// <param name="underlyingCollection">The collection to be observed.</param>
        /// <param name="keyAccessor">Delegate for accessing the key from the value.</param>
        public ObservingDictionary(TCollection underlyingCollection, Func<TValue, TKey> keyAccessor)
        {
            _keyAccessor = keyAccessor;
            _underlyingCollection = underlyingCollection;
            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
            _cache = new Dictionary<TKey, TValue>();
            _referenceEqualityComparer = new ReferenceEqualityComparer<TValue>();
        }

        private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // OfType skips nulls and items of other types, so they are never indexed.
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
            }
        }

        private void Reset()
        {
            lock (_dictionariesModificationLock)
            {
                // Rebuilds from the collection's current contents, so a Reset also fixes any
                // earlier drift between the cache and the collection.
                _cache.Clear();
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
            // The key is computed outside the lock; the accessor must therefore not depend on the
            // cache.
            var key = _keyAccessor(item);
            lock (_dictionariesModificationLock)
            {
                // Adding the same instance twice is ignored; a different instance with an existing
                // key throws and leaves the cache as it was.
                if (_cache.TryGetValue(key, out var valueFromCache))
                {
                    if (!_referenceEqualityComparer.Equals(item, valueFromCache))
                    {
                        throw new InvalidOperationException("An item is already registered with the key");
                    }
                }
                else
                {
                    _cache.Add(key, item);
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
            lock (_dictionariesModificationLock)
            {
                // Removes by key alone, so removing one item also drops a different item cached
                // under the same key.
                _cache.Remove(_keyAccessor(item));
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/>.
        /// </summary>
        /// <returns>An enumerator that contains the Key/Value pairs.</returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Reads are not under the lock; enumerating while the collection changes can throw
            // because the dictionary was modified.
            return _cache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_cache).GetEnumerator();
        }

        /// <summary>
        /// Gets the number of key/value pairs contained in the <see cref="ObservingDictionary{TKey,TValue,TCollection}"/>.
        /// </summary>
        /// <returns>The number of key/value pairs contained in the <see cref="ObservingDictionary{TKey,TValue,TCollection}"/>.</returns>
        public int Count => _cache.Count;

        /// <summary>
        /// Determines whether the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/> contains the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/></param>
        /// <returns>true if the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/> contains an element with the specified key; otherwise, false.</returns>
        public bool ContainsKey(TKey key)
        {
            return _cache.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/></param>
        /// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
        /// <returns>true if the <see cref="ObservingDictionary{TKey, TValue, TCollection}"/> contains an element with the specified key; otherwise, false.</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return _cache.TryGetValue(key, out value);
        }

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate.</param>
        /// <returns>The element with the specified key.</returns>
        /// <exception cref="KeyNotFoundException"></exception>
        public TValue this[TKey key]
        {
            get => _cache[key];
            // Internal writes bypass the duplicate check and overwrite any entry.
            internal set => _cache[key] = value;
        }

        /// <summary>
        /// Gets an enumerable collection that contains the keys in the read-only dictionary.
        /// </summary>
        /// <returns>An enumerable collection that contains the keys in the read-only dictionary.</returns>
        public IEnumerable<TKey> Keys => _cache.Keys;

        /// <summary>
        /// Gets an enumerable collection that contains the values in the read-only dictionary.
        /// </summary>
        /// <returns>An enumerable collection that contains the values in the read-only dictionary.</returns>
        public IEnumerable<TValue> Values => _cache.Values;

        /// <summary>
        /// Perform cleanup before garbage collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Allows to override in child classes.
        /// </summary>
        /// <param name="disposing">Indicated whether the dispose was called or the garbage collection.</param>
        protected virtual void Dispose(bool disposing)
        {
            // On the finalizer path nothing is done, because the observed collection may already
            // be collected.
            var noObjectCreated = !disposing;
            if (noObjectCreated)
            {
                return;
            }

            _underlyingCollection.CollectionChanged -= UnderlyingCollectionOnCollectionChanged;
        }
    }
}
