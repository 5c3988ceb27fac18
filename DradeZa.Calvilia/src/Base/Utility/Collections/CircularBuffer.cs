using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Collections
{
    /// <summary>
    ///     Basic implementation of a circular buffer.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class CircularBuffer<T> : IList<T>
    {
        private int mHead;
        private int mTail;
        private readonly T[] mBuffer;
        private readonly object mLock;

        #region Constructors

        /// <summary>
        ///     Creates a new instance of the CircularBuffer class.
        /// </summary>
        /// <param name="capacity">
        ///     Specifies the maximum number of elements the CircularBuffer can contain.
        /// </param>
        /// <exception cref="System.ArgumentException">
        ///     Occurs when <paramref name="capacity" /> is less or equal to zero.
        /// </exception>
        public CircularBuffer(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentException("'" + nameof(capacity) + "' must be positive.", nameof(capacity));
            }

            mBuffer = new T[capacity];
            mLock = new object();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the capacity for this CircularBuffer.
        /// </summary>
        public int Capacity => mBuffer.Length;

        /// <summary>
        ///     Gets a value indicating if this CircularBuffer is full to capacity.
        /// </summary>
        public bool IsFull => Count == Capacity;

        /// <summary>
        ///     Gets a value indicating if this CircularBuffer is empty.
        /// </summary>
        public bool IsEmpty => Count == 0;

        #endregion

        #region Public methods

        /// <summary>
        ///     Peeks at the item at the front of this CircularBuffer without removing it.
        /// </summary>
        /// <returns>An element of type T from the front of the buffer.</returns>
        /// <exception cref="System.InvalidOperationException">
        ///     Occurs when this CircularBuffer is empty.
        /// </exception>
        public T Front()
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The buffer is empty.");
            }

            return mBuffer[mHead];
        }

        /// <summary>
        ///     Peeks at the item at the back of this CircularBuffer without removing it.
        /// </summary>
        /// <returns>An element of type T from the back of the buffer.</returns>
        /// <exception cref="System.InvalidOperationException">
        ///     Occurs when this CircularBuffer is empty.
        /// </exception>
        public T Back()
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The buffer is empty.");
            }

            return mBuffer[mTail == 0 ? Capacity - 1 : mTail - 1];
        }

        /// <summary>
        ///     Gets/sets the item at a certain index in the buffer.
        /// </summary>
        /// <param name="index">The zero based index of the item to retrieve/modify.</param>
        /// <returns>An item of type T in this CircularBuffer.</returns>
        public T this[int index]
        {
            get
            {
                lock (mLock)
                {
                    if (IsEmpty)
                    {
                        throw new InvalidOperationException("The buffer is empty.");
                    }

                    if (index >= Count)
                    {
                        throw new ArgumentException(string.Format("The index is equal to or greater than (≥) the size of the buffer."));
                    }

                    return mBuffer[(mHead + index) % Capacity];
                }
            }
            set
            {
                lock (mLock)
                {
                    if (IsEmpty)
                    {
                        throw new InvalidOperationException("The buffer is empty.");
                    }

                    if (index >= Count)
                    {
                        throw new ArgumentException(string.Format("The index is equal to or greater than (≥) the size of the buffer."));
                    }

                    mBuffer[(mHead + index) % Capacity] = value;
                }
            }
        }

        /// <summary>
        ///     Pushes an item to the back of this CircularBuffer.
        /// </summary>
        /// <param name="item">The new item.</param>
        public void PushBack(T item)
        {
            lock (mLock)
            {
                if (IsFull)
                {
                    throw new InvalidOperationException("The buffer is full.");
                }

                mBuffer[mTail++] = item;
                mTail %= Capacity;
                Count++;
            }
        }

        /// <summary>
        ///     Tries to push an item to the back of this CircularBuffer.
        /// </summary>
        /// <param name="item">The new item.</param>
        /// <param name="evinced">Item that got pushed out if the buffer was full, nothing otherwise.</param>
        /// <returns>Whether the push has made place for the new item.</returns>
        public bool PushBack(T item, out T evinced)
        {
            lock (mLock)
            {
                bool isFull = IsFull;
                evinced = isFull ? mBuffer[mHead] : default;
                mBuffer[mTail++] = item;
                mTail %= Capacity;
                if (isFull)
                {
                    mHead = mTail;
                }
                else
                {
                    Count++;
                }

                return isFull;
            }
        }

        /// <summary>
        ///     Pushes a new item to the front of this CircularBuffer.
        /// </summary>
        /// <param name="item">The new item.</param>
        public void PushFront(T item)
        {
            lock (mLock)
            {
                if (IsFull)
                {
                    throw new InvalidOperationException("The buffer is full.");
                }

                mHead = mHead == 0 ? Capacity - 1 : mHead - 1;
                mBuffer[mHead] = item;
                Count++;
            }
        }

        /// <summary>
        ///     Tries to push a new item to the front of this CircularBuffer.
        /// </summary>
        /// <param name="item">The new item.</param>
        /// <param name="evinced">Item that got pushed out if the buffer was full, nothing otherwise.</param>
        /// <returns>Whether the push has made place for the new item.</returns>
        public bool PushFront(T item, out T evinced)
        {
            lock (mLock)
            {
                bool isFull = IsFull;
                evinced = isFull ? mBuffer[mTail == 0 ? Capacity - 1 : mTail - 1] : default;
                mHead = mHead == 0 ? Capacity - 1 : mHead - 1;
                mBuffer[mHead] = item;
                if (isFull)
                {
                    mTail = mHead;
                }
                else
                {
                    Count++;
                }

                return isFull;
            }
        }

        #endregion

        #region IList<T> Members

        public void Add(T item) => PushBack(item);

        public void Clear()
        {
            mHead = 0;
            mTail = 0;
            Count = 0;
            Array.Clear(mBuffer, 0, mBuffer.Length);
        }

        public bool Contains(T item)
        {
            int bufferIndex = mHead;

            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < Count; i++, bufferIndex++)
            {
                bufferIndex %= Capacity;

                if (comparer.Equals(mBuffer[bufferIndex], item))
                {
                    return true;
                }
            }

            return false;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            int bufferIndex = mHead;
            for (int i = 0; i < Count; i++, arrayIndex++, bufferIndex++)
            {
                bufferIndex %= Capacity;
                array[arrayIndex] = mBuffer[bufferIndex];
            }
        }

        public bool Remove(T item)
        {
            int index = IndexOf(item);

            if (index == -1) return false;

            RemoveAt(index);
            return true;
        }

        public int Count { get; private set; }

        public bool IsReadOnly => false;

        public int IndexOf(T item)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < Count; i++)
            {
                int circularIndex = (i + mHead) % Capacity;
                if (comparer.Equals(mBuffer[circularIndex], item))
                {
                    return i;
                }
            }

            return -1;
        }

        public T RemoveAt(int index)
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The buffer is empty.");
            }

            if (index >= Count)
            {
                throw new ArgumentException("The index is equal to or greater than (≥) the size of the buffer.");
            }

            var removeItem = mBuffer[(mHead + index) % Capacity];
            for (int i = index; i < Count - 1; i++)
            {
                mBuffer[(mHead + i) % Capacity] = mBuffer[(mHead + i + 1) % Capacity];
            }

            mTail = (mTail == 0 ? Capacity - 1 : mTail - 1) % Capacity;
            mBuffer[mTail] = default;
            Count--;

            return removeItem;
        }

        void IList<T>.RemoveAt(int index) => RemoveAt(index);

        // Only overwrite at the moment but we could also shift contents to the left or right.
        public void Insert(int index, T item)
        {
            Insert(index, item, out var evinced);
        }

        public bool Insert(int index, T item, out T evinced)
        {
            if (index >= Count)
            {
                evinced = default;
                return false;
            }

            evinced = this[index];
            this[index] = item;

            return true;
        }

        public T PopBack()
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The buffer is empty.");
            }

            mTail = (mTail == 0 ? Capacity - 1 : mTail - 1) % Capacity;

            var popItem = mBuffer[mTail];
            mBuffer[mTail] = default;
            Count--;

            return popItem;
        }

        public T PopFront()
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The buffer is empty.");
            }

            var popItem = mBuffer[mHead];
            mBuffer[mHead] = default;
            mHead = (mHead + 1) % Capacity;
            Count--;

            return popItem;
        }

        public T[] ToArray()
        {
            var result = new T[Count];

            int bufferIndex = mHead;
            for (int i = 0; i < Count; i++, bufferIndex++)
            {
                bufferIndex %= Capacity;
                result[i] = mBuffer[bufferIndex];
            }

            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (Count == 0)
            {
                yield break;
            }

            int bufferIndex = mHead;
            for (int i = 0; i < Count; i++, bufferIndex++)
            {
                bufferIndex %= Capacity;
                yield return mBuffer[bufferIndex];
            }
        }

        /// <summary>
        ///     Gets a collection containing the contents of the buffer.
        /// </summary>
        /// <returns>
        ///     Wrapped array instances that contain the contents of the <see cref="CircularBuffer{T}" />.
        /// </returns>
        private IEnumerable<ArraySegment<T>> GetSegments()
        {
            if (Count == 0)
            {
                yield break;
            }

            var bufferIndex = mHead;
            var leftItems = Count;

            do
            {
                var count = Math.Min(leftItems, Capacity - bufferIndex);

                yield return new ArraySegment<T>(this.mBuffer, bufferIndex, count);

                leftItems -= count;
                bufferIndex = 0;
            } while (leftItems > 0);
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        #endregion
    }
}
