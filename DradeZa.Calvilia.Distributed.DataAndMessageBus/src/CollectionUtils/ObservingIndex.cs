using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.CollectionUtils
{
	/// <summary>
	/// This class creates an index over a collection implementing the <see cref="INotifyCollectionChanged"/> interface.
	/// It listens on changes in the underlying collection and update automatically when items are added, removed, replaced or the collection
	/// has been reset.
	/// </summary>
	public class ObservingIndex<TKey, TValue, TCollection>
		: IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>, IDisposable
		where TValue : class, INotifyPropertyChanged
		where TCollection : INotifyCollectionChanged, ICollection<TValue>
	{
		private readonly Func<TValue, TKey> _keyAccessor;
		private readonly HashSet<string> _keyPropertyNames;
		/// <summary>
		/// Each entry holds a read-only view (Item1) handed to callers and the mutable list (Item2)
		/// it wraps, so callers see later changes without copying.
		/// </summary>
		private readonly Dictionary<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>> _cache;
		/// <summary>
		/// Records the key an item was indexed under, because after a key property changes the
		/// accessor already returns the new key and cannot find the old bucket.
		/// </summary>
		private readonly Dictionary<TValue, TKey> _reverseCache;
		private readonly object _dictionariesModificationLock = new object();
		private readonly TCollection _underlyingCollection;

		public ObservingIndex(TCollection underlyingCollection, Func<TValue, TKey> keyAccessor, params string[] keyPropertyNames)
		{
			_keyAccessor = keyAccessor;
			_keyPropertyNames = new HashSet<string>(keyPropertyNames);
			_underlyingCollection = underlyingCollection;
			// Subscribes before building the cache, and existing items are not indexed here; the
			// index starts empty until an add or a reset arrives.
			_underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
			_cache = new Dictionary<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>>();
			// Reference equality keeps two equal-valued items as separate entries and stops item
			// overrides of Equals or GetHashCode from affecting lookup.
			_reverseCache = new Dictionary<TValue, TKey>(new ReferenceEqualityComparer<TValue>());
		}

		/// <summary>
		/// Updates the index when the collection has been changed.
		/// </summary>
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
				// Moving an item changes no key, so the index needs no update.
				case NotifyCollectionChangedAction.Move:
				default:
					break;
			}
		}

		/// <summary>
		/// Clears the entire index.
		/// </summary>
		private void Reset()
		{
			lock (_dictionariesModificationLock)
			{
				foreach (TValue item in _reverseCache.Keys)
				{
					DetachPropertyChanged(item);
				}
				_cache.Clear();
				_reverseCache.Clear();

				// Rebuilds from the collection's current contents, since a reset event carries no
				// item lists.
				Index(_underlyingCollection);
			}
		}

		/// <summary>
		/// Attach the property change listener to an item.
		/// </summary>
		private void AttachPropertyChanged(TValue item)
		{
			// Detaching first keeps a single handler per item, so repeated attaches never fire the
			// re-index twice.
			DetachPropertyChanged(item);
			item.PropertyChanged += ItemOnPropertyChanged;
		}

		/// <summary>
		/// Detach the property change listener from an item.
		/// </summary>
		private void DetachPropertyChanged(TValue item)
		{
			item.PropertyChanged -= ItemOnPropertyChanged;
		}

		/// <summary>
		/// Adjusts the index when a property got updated.
		/// </summary>
		private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only changes to the listed key properties move an item; any other property change is
			// ignored. A null or empty property name matches only if it was listed.
			if (_keyPropertyNames.Contains(e.PropertyName))
			{
				if (sender is TValue item)
				{
					// Removal must come first: Index skips items already in the reverse map.
					DeIndex(item);
					Index(item);
				}
			}
		}

		/// <summary>
		/// Batch-adds multiple items to the index and attaches property change listeners.
		/// </summary>
		private void Index(IEnumerable<TValue> items)
		{
			lock (_dictionariesModificationLock)
			{
				foreach (TValue item in items)
				{
					Index(item);
				}
			}
		}

		/// <summary>
		/// Adds an item to the index and attaches a property change listener.
		/// </summary>
		private void Index(TValue item)
		{
			// The key is read before taking the lock; a key must have a usable hash, and a null
			// key throws on dictionary lookup.
			TKey key = _keyAccessor(item);
			lock (_dictionariesModificationLock)
			{
				// Adding an item that is already indexed is ignored, so duplicate add
				// notifications cannot list it twice.
				if (!_reverseCache.ContainsKey(item))
				{
					if (!_cache.TryGetValue(key, out var itemList))
					{
						List<TValue> items = new List<TValue>();
						itemList = new Tuple<IReadOnlyList<TValue>, IList<TValue>>(new ReadOnlyCollection<TValue>(items), items);
						_cache.Add(key, itemList);
					}
					itemList.Item2.Add(item);
					_reverseCache[item] = key;

					AttachPropertyChanged(item);
				}
			}
		}

		/// <summary>
		/// Batch-removes multiple items from the index and detaches property change listeners.
		/// </summary>
		private void DeIndex(IEnumerable<TValue> items)
		{
			lock (_dictionariesModificationLock)
			{
				foreach (TValue item in items)
				{
					DeIndex(item);
				}
			}
		}

		/// <summary>
		/// Removes an item from the index and detaches a property change listener.
		/// </summary>
		private void DeIndex(TValue item)
		{
			// Detaches even when the item was never indexed, which is harmless for event removal.
			DetachPropertyChanged(item);
			lock (_dictionariesModificationLock)
			{
				if (_reverseCache.TryGetValue(item, out var key))
				{
					Tuple<IReadOnlyList<TValue>, IList<TValue>> itemList = _cache[key];
					itemList.Item2.Remove(item);
					// Empty buckets are dropped so Count and Keys report only keys that have
					// items.
					if (itemList.Item2.Count == 0)
					{
						_cache.Remove(key);
					}
					_reverseCache.Remove(item);
				}
			}
		}

		#region Implementation of IReadOnlyDictionary<TKey,IReadOnlyList<TValue>>

		/// <summary>
		/// Reads here take no lock, so enumerating while the collection changes on another thread
		/// can throw.
		/// </summary>
		public IEnumerator<KeyValuePair<TKey, IReadOnlyList<TValue>>> GetEnumerator()
		{
			return new TransformingEnumerator<KeyValuePair<TKey, Tuple<IReadOnlyList<TValue>, IList<TValue>>>, KeyValuePair<TKey, IReadOnlyList<TValue>>>(
				_cache,
				(pair) => new KeyValuePair<TKey, IReadOnlyList<TValue>>(pair.Key, pair.Value.Item1));
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count => _cache.Count;

		public bool ContainsKey(TKey key)
		{
			return _cache.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out IReadOnlyList<TValue> value)
		{
			bool success = _cache.TryGetValue(key, out var underlyingTuple);
			value = success
						? underlyingTuple.Item1
						: null;
			return success;
		}

		/// <summary>
		/// Throws KeyNotFoundException for a key with no items, as a dictionary indexer does.
		/// </summary>
		public IReadOnlyList<TValue> this[TKey key] => _cache[key].Item1;

		public IEnumerable<TKey> Keys => _cache.Keys;

		public IEnumerable<IReadOnlyList<TValue>> Values => _cache.Select(oneItem => oneItem.Value.Item1);

		#endregion

		#region Implementation of IDisposable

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
				// Detaches from the items in the collection now; items still in the index but
				// already gone from the collection keep their handler.
				foreach (TValue item in _underlyingCollection)
				{
					DetachPropertyChanged(item);
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Compares by identity and uses the runtime identity hash, ignoring any overrides on T.
	/// </summary>
	internal class ReferenceEqualityComparer<T> : EqualityComparer<T>
		where T : class
	{
		public override bool Equals(T x, T y)
		{
			return ReferenceEquals(x, y);
		}

		public override int GetHashCode(T obj)
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
		}
	}

	/// <summary>Transforms an enumerable by enumeratiing the underlying enumerables and converting each item using the given function.</summary>
	internal sealed class TransformingEnumerator<TOrigin, TResult>
		: IEnumerator<TResult>
	{
		private readonly Func<TOrigin, TResult> _converter;
		private readonly IEnumerator<TOrigin> _underlyingEnumerator;

		public TransformingEnumerator(IEnumerable<TOrigin> underlyingEnumerable, Func<TOrigin, TResult> converter)
		{
			_converter = converter;
			_underlyingEnumerator = underlyingEnumerable.GetEnumerator();
		}

		#region Implementation of IEnumerator and IEnumerator<out T>

		public bool MoveNext()
		{
			return _underlyingEnumerator.MoveNext();
		}

		public void Reset()
		{
			_underlyingEnumerator.Reset();
		}

		/// <summary>
		/// The converter runs on every read of Current, so each read builds a new result.
		/// </summary>
		public TResult Current => _converter(_underlyingEnumerator.Current);

		object System.Collections.IEnumerator.Current => Current;

		#endregion

		#region Implementation of IDisposable

		public void Dispose()
		{
			_underlyingEnumerator?.Dispose();
		}

		#endregion
	}
}
