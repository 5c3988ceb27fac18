// Missing piece of the vendored DDS library: the list type of IDL sequence members. It keeps its
// elements in one array so that sequences of primitives are copied to and from native memory in
// one block.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Renlarex.Types
{
    /// <summary>
    /// A growable list over one array plus a count, so the used elements always sit at the front of
    /// the array, from index 0 to Count - 1.
    /// </summary>
    public class Sequence<T> : Omg.Types.ISequence<T>, IReadOnlyList<T>, IEquatable<Sequence<T>>
    {
        /// <summary>
        /// Clear and the Remove methods set the slots from Count to the end back to default, so the
        /// array keeps no removed elements alive.
        /// </summary>
        private T[] _items;

        // Number of elements in use; the native copy sets it after filling the buffer.
        internal int _size;

        public Sequence()
        {
            _items = Array.Empty<T>();
        }

        public Sequence(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(capacity));
            }
            // A capacity of 0 shares the empty array, and the first Add then grows it to 4.
            _items = capacity == 0 ? Array.Empty<T>() : new T[capacity];
        }

        /// <summary>
        /// Elements are added one at a time, so the array grows to 4, 8, 16 and so on as they
        /// arrive.
        /// </summary>
        public Sequence(IEnumerable<T> elements) : this()
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            foreach (T element in elements)
            {
                Add(element);
            }
        }

        /// <summary>The backing array and the number of elements in use.</summary>
        internal readonly struct Span
        {
            internal Span(T[] buffer, int size)
            {
                Buffer = buffer;
                Size = size;
            }

            internal T[] Buffer { get; }

            internal int Size { get; }
        }

        /// <summary>
        /// Hands out the live array, not a copy, so writes through Buffer change this sequence.
        /// Buffer.Length may exceed Size, and the array is left behind once growth or a Capacity
        /// change allocates a new one.
        /// </summary>
        internal Span GetBuffer() => new Span(_items, _size);

        /// <summary>Size of the backing array; it never drops below Count.</summary>
        public int Capacity
        {
            get => _items.Length;
            // A value below Count throws, and the current length does nothing. Any other value
            // allocates a new array and copies the first Count elements, so this can also shrink
            // the array.
            set
            {
                if (value < _size)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                if (value != _items.Length)
                {
                    var items = new T[value];
                    Array.Copy(_items, items, _size);
                    _items = items;
                }
            }
        }

        public int Count => _size;

        public bool IsReadOnly => false;

        /// <summary>
        /// The index must be below Count, even where the array has room beyond it.
        /// </summary>
        public T this[int index]
        {
            get
            {
                CheckIndex(index);
                return _items[index];
            }
            set
            {
                CheckIndex(index);
                _items[index] = value;
            }
        }

        public void Add(T item)
        {
            // For example, Count 4 with capacity 4 calls EnsureCapacity(5), so the array doubles
            // to 8 before the fifth element goes into slot 4.
            EnsureCapacity(_size + 1);
            _items[_size++] = item;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        public void Clear()
        {
            // Only the used slots need clearing; the capacity is kept.
            Array.Clear(_items, 0, _size);
            _size = 0;
        }

        public bool Contains(T item) => IndexOf(item) >= 0;

        /// <summary>
        /// Copies Count elements, not the whole array, and Array.Copy throws when the target has
        /// too little room after arrayIndex.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex) => Array.Copy(_items, 0, array, arrayIndex, _size);

        public int IndexOf(T item) => Array.IndexOf(_items, item, 0, _size);

        /// <summary>
        /// index may equal Count, which appends; the shift below then copies nothing.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (index < 0 || index > _size)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            EnsureCapacity(_size + 1);
            Array.Copy(_items, index, _items, index + 1, _size - index);
            _items[index] = item;
            _size++;
        }

        public bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            CheckIndex(index);
            // Count is lowered first so that _size - index is the length of the tail after the
            // removed slot. For example, Count 5 and index 1 give Count 4, elements 2 to 4 move
            // down to 1 to 3, and slot 4 is reset to default.
            _size--;
            Array.Copy(_items, index + 1, _items, index, _size - index);
            _items[_size] = default;
        }

        public void RemoveRange(int index, int count)
        {
            if (index < 0 || count < 0 || index + count > _size)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            // For example, with Count 6, index 1 and count 2, Count becomes 4, the three elements
            // from slot 3 move to slot 1, and slots 4 and 5 are reset.
            _size -= count;
            Array.Copy(_items, index + count, _items, index, _size - index);
            Array.Clear(_items, _size, count);
        }

        /// <summary>
        /// Reads the array live on each step and makes no change check, so changes made during
        /// enumeration show up instead of throwing.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _size; i++)
            {
                yield return _items[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Equal when both hold equal elements in the same order.</summary>
        public bool Equals(Sequence<T> other)
        {
            if (other is null || other._size != _size)
            {
                return false;
            }
            var comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < _size; i++)
            {
                if (!comparer.Equals(_items[i], other._items[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj) => Equals(obj as Sequence<T>);

        /// <summary>
        /// Built from the elements in order, so equal sequences hash alike and the hash changes
        /// whenever the contents do.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            for (int i = 0; i < _size; i++)
            {
                hash.Add(_items[i]);
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// For example, elements 1, 2 and 3 give "[1, 2, 3]", and an empty sequence gives "[]".
        /// </summary>
        public override string ToString() => "[" + string.Join(", ", this) + "]";

        private void CheckIndex(int index)
        {
            // The unsigned cast turns a negative index into a large number, so one comparison
            // rejects both negatives and values at or past Count.
            if ((uint)index >= (uint)_size)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
        }

        private void EnsureCapacity(int min)
        {
            if (_items.Length < min)
            {
                // Grows to at least min, either doubling the current length or starting at 4 when
                // empty; for example, capacity 8 and min 9 give 16.
                Capacity = Math.Max(min, _items.Length == 0 ? 4 : _items.Length * 2);
            }
        }
    }
}
