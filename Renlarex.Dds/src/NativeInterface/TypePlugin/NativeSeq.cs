/*
 * Uses a native octet sequence as a growable sequence of any element type. Its length, maximum and
 * absolute maximum are kept as element counts and converted to bytes only around native calls that
 * count bytes. Unmanaged elements are bulk-copied, while managed elements are native TUnmanaged
 * structs that are initialized as capacity grows, copied one by one and destroyed across the whole
 * capacity. Writes grow the buffer to exactly the requested length but never past the absolute
 * maximum, and reads either reuse the caller's storage or allocate to fit.
 */
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public unsafe partial struct NativeSeq
    {
        private DDS_OctetSeq data;
        private static int ElementSize<T>()
        {
            return System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        }
        public int Count => (int)data._length;
        public uint Max => data._maximum;
        public uint AbsoluteMax => data._absolute_maximum;
        /// <summary>
        /// Allocates a buffer for newLength elements and copies the old capacity's bytes across
        /// (Max times element size, widened to ulong before multiplying). It then records the new
        /// maximum without a second allocation, and only after that frees the old buffer.
        /// </summary>
        private void GrowInternalBuffer<T>(int newLength)
        {
            System.IntPtr oldData = data._contiguous_buffer;
            data._contiguous_buffer = Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(newLength * ElementSize<T>()));
            byte* newBuffer = (byte*)(void*)data._contiguous_buffer;
            byte* oldBuffer = (byte*)(void*)oldData;
            System.Runtime.CompilerServices.Unsafe.CopyBlock(newBuffer, oldBuffer, (uint)((ulong)Max * (ulong)ElementSize<T>()));
            SetMaximum<T>(newLength, false); // No allocation as it's handled above
            GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(oldData);
        }
        /// <summary>
        /// Grows to exactly newLength with no spare room. At Max 4, a request for 6 reallocates to
        /// 6 elements, and a request above AbsoluteMax throws before anything changes.
        /// </summary>
        private void EnsureLength<T>(int newLength)
        {
            if (newLength <= Count)
            {
                return;
            }
            if (newLength > AbsoluteMax)
            {
                throw new System.InvalidOperationException(string.Format("Requesting length of {0} above absolute maximum of {1}", newLength, AbsoluteMax));
            }
            if (newLength > Max)
            {
                GrowInternalBuffer<T>(newLength);
            }
            SetLength(newLength);
        }
        /// <summary>
        /// Only the slots added by growth are initialized: going from Max 4 to 6, slots 4 and 5 get
        /// Initialize while 0 to 3 keep their state.
        /// </summary>
        private void EnsureLength<TManaged, TUnmanaged>(int newLength) where TUnmanaged : INativeTopicType<TManaged>
        {
            if (newLength <= Count)
            {
                return;
            }
            uint prevMax = Max;
            EnsureLength<TUnmanaged>(newLength);
            uint newMax = Max;
            for (int i = (int)prevMax; i < newMax; i++)
            {
                GetElement<TUnmanaged>(i).Initialize(true, true);
            }
        }
        /// <summary>
        /// With allocateMemory false only the maximum field changes. Otherwise the counts are
        /// switched to bytes for the native set_maximum and back to elements before its result is
        /// checked, so the fields stay in element units even when it fails.
        /// </summary>
        private void SetMaximum<T>(int newMax, bool allocateMemory = true)
        {
            if (!allocateMemory)
            {
                data._maximum = (uint)newMax;
                return;
            }
            ConvertLengthToBytes<T>();
            int newByteLength = newMax * ElementSize<T>();
            Helpers.DDS_Boolean ret = DDS_OctetSeq.set_maximum(ref data, newByteLength);
            ConvertLengthToElements<T>();
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(ret);
        }
        private void SetLength(int newLength)
        {
            data._length = (uint)newLength;
        }
        private void SetMaximum<TManaged, TUnmanaged>(int newMax)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            uint oldMax = Max;
            if (newMax == oldMax)
            {
                return;
            }
            if (newMax < oldMax)
            {
                throw new System.NotSupportedException("Shrinking a native sequence is not supported");
            }
            SetMaximum<TUnmanaged>(newMax);
            // Every slot up to the new maximum is initialized, not only the added ones.
            for (int i = 0; i < newMax; i++)
            {
                GetElement<TUnmanaged>(i).Initialize(true, true);
            }
        }
        private ref T GetBuffer<T>()
        {
            return ref System.Runtime.CompilerServices.Unsafe.AsRef<T>((void*)data._contiguous_buffer);
        }
        /// <summary>
        /// The byte and element forms must be paired, because scaling twice in the same direction
        /// leaves every field off by a factor of the element size.
        /// </summary>
        private void ConvertLengthToBytes<T>()
        {
            data._maximum *= (uint)ElementSize<T>();
            data._length *= (uint)ElementSize<T>();
            data._absolute_maximum *= (uint)ElementSize<T>();
        }
        private void ConvertLengthToElements<T>()
        {
            data._maximum /= (uint)ElementSize<T>();
            data._length /= (uint)ElementSize<T>();
            data._absolute_maximum /= (uint)ElementSize<T>();
        }
        /// <summary>
        /// i is not checked against Max; it is scaled by the size of T from the start of the
        /// buffer.
        /// </summary>
        public ref T GetElement<T>(int i)
        {
            return ref System.Runtime.CompilerServices.Unsafe.Add(ref GetBuffer<T>(), i);
        }
        /// <summary>
        /// Pins the array and lends its address to the sequence, with the array length as both
        /// length and maximum. The returned handle must go to Unloan to end the loan and release
        /// the pin.
        /// </summary>
        public System.Runtime.InteropServices.GCHandle Loan<T>(T[] elements)
        {
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(elements, System.Runtime.InteropServices.GCHandleType.Pinned);
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(DDS_OctetSeq.loan_contiguous(ref data, handle.AddrOfPinnedObject(), elements.Length, elements.Length));
            return handle;
        }
        public void Unloan(System.Runtime.InteropServices.GCHandle handle)
        {
            handle.Free();
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(DDS_OctetSeq.unloan(ref data));
        }
        public void Initialize<T>(int max, int absoluteMax, bool allocateMemory = true) where T : unmanaged
        {
            if (allocateMemory)
            {
                DDS_OctetSeq.initialize(out data);
                data._absolute_maximum = (uint)absoluteMax;
                SetMaximum<T>(max);
            }
            else
            {
                // Without allocation the existing buffer is kept and only the length is reset to
                // zero.
                SetLength(0);
            }
        }
        // Makes this a managed sequence
        public void Initialize<TManaged, TUnmanaged>(int max, int absoluteMax, bool allocateMemory = true)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            if (allocateMemory)
            {
                DDS_OctetSeq.initialize(out data);
                data._absolute_maximum = (uint)absoluteMax;
                // Uses the managed SetMaximum so that every slot of the new buffer is initialized
                // as a TUnmanaged.
                SetMaximum<TManaged, TUnmanaged>(max);
            }
            else
            {
                SetLength(0);
            }
        }

        public void Destroy<TManaged, TUnmanaged>(bool optionalsOnly)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            uint max = Max;
            // Loops over the full capacity rather than Count, because every slot below Max was
            // initialized.
            for (int i = 0; i < max; i++)
            {
                GetElement<TUnmanaged>(i).Destroy(optionalsOnly);
            }
            if (optionalsOnly)
            {
                return;
            }
            DDS_OctetSeq.finalize(ref data);
        }

        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            DDS_OctetSeq.finalize(ref data);
        }

        public void ToNative<T>(T[] elements) where T : unmanaged
        {
            ToNative<T>(elements, elements.Length);
        }
        public T[] FromNative<T>(T[] elements) where T : unmanaged
        {
            return FromNative<T>(elements, elements.Length);
        }
        public char[] FromNativeUtf8(char[] elements)
        {
            return FromNativeUtf8(elements, elements.Length);
        }
        public void ToNative<T>(Types.Sequence<T> list) where T : unmanaged
        {
            Types.Sequence<T>.Span span = list.GetBuffer();
            ToNative<T>(span.Buffer, span.Size);
        }
        public void ToNativeUtf8(char[] elements, int length)
        {
            EnsureLength<char>(length);
            byte* buffer = (byte*)(void*)data._contiguous_buffer;
            for (int i = 0; i < length; i++)
            {
                buffer[i] = Helpers.StringHelper.ToNativeUtf8(elements[i]);
            }
            SetLength(length);
        }
        public void ToNativeUtf8(Types.Sequence<char> list)
        {
            Types.Sequence<char>.Span span = list.GetBuffer();
            ToNativeUtf8(span.Buffer, span.Size);
        }
        public char[] FromNativeUtf8(char[] elements, int length)
        {
            int currentLength = Count;
            char[] retArray = elements;
            // The caller's array is reused when it is non-null and length is at least Count;
            // otherwise a new array of exactly Count is made. With Count 5 and a 3-element array,
            // a new 5-element array is returned.
            if ((elements == null) || (length < Count))
            {
                retArray = new char[currentLength];
            }
            byte* buffer = (byte*)(void*)data._contiguous_buffer;
            for (int i = 0; i < currentLength; i++)
            {
                retArray[i] = (char)buffer[i];
            }
            return retArray;
        }
        public void FromNativeUtf8(Types.Sequence<char> list)
        {
            // Capacity is raised to Count first so the span buffer can hold every element, and
            // _size is set afterwards so those elements become visible.
            if (list.Capacity < Count)
            {
                list.Capacity = Count;
            }
            Types.Sequence<char>.Span span = list.GetBuffer();
            FromNativeUtf8(span.Buffer, Count);
            list._size = Count;
        }
        public void FromNative<T>(Types.Sequence<T> list) where T : unmanaged
        {
            if (list.Capacity < Count)
            {
                list.Capacity = Count;
            }
            Types.Sequence<T>.Span span = list.GetBuffer();
            FromNative<T>(span.Buffer, Count);
            list._size = Count;
        }
        private void ToNative<T>(T[] elements, int length) where T : unmanaged
        {
            EnsureLength<T>(length);
            fixed (T* srcPtr = elements)
            {
                // length elements are copied in one block, after EnsureLength above has made room.
                System.Runtime.CompilerServices.Unsafe.CopyBlock((void*)data._contiguous_buffer, srcPtr, (uint)(length * ElementSize<T>()));
            }
            SetLength(length);
        }
        private T[] FromNative<T>(T[] elements, int length) where T : unmanaged
        {
            int currentLength = Count;
            T[] retArray = elements;
            // Same reuse rule as the char read: with Count 5 and a 3-element array, a new
            // 5-element array is returned; with a 10-element array, slots 5 to 9 are left
            // untouched.
            if ((elements == null) || (length < Count))
            {
                retArray = new T[currentLength];
            }
            fixed (T* dstPtr = retArray)
            {
                System.Runtime.CompilerServices.Unsafe.CopyBlock(dstPtr, (void*)data._contiguous_buffer, (uint)(currentLength * ElementSize<T>()));
            }
            return retArray;
        }

        public void ToNative<TManaged, TUnmanaged>(System.Collections.Generic.IList<TManaged> managedList, bool keysOnly = false)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            int length = managedList.Count;
            EnsureLength<TManaged, TUnmanaged>(length);
            for (int i = 0; i < length; i++)
            {
                // Each managed item is written into its native struct in place, and keysOnly is
                // passed to every element.
                GetElement<TUnmanaged>(i).ToNative(managedList[i], keysOnly);
            }
            SetLength(length);
        }

        public void FromNative<TManaged, TUnmanaged>(Omg.Types.ISequence<TManaged> managedList, bool keysOnly = false)
            where TManaged : new()
            where TUnmanaged : INativeTopicType<TManaged>
        {
            // Makes the managed list match Count: missing items are added as new TManaged,
            // existing ones are overwritten in place, and any beyond Count are removed.
            int nativeLength = Count;
            for (int i = 0; i < nativeLength; i++)
            {
                if (i >= managedList.Count)
                {
                    managedList.Add(new TManaged());
                }
                GetElement<TUnmanaged>(i).FromNative(managedList[i], keysOnly);
            }
            if (nativeLength < managedList.Count)
            {
                managedList.RemoveRange(nativeLength, managedList.Count - nativeLength);
            }
        }
    }
}
