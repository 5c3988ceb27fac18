using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Omg.Types;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Represents a native wstring sequence
    /// </summary>
    /// <remarks>
    /// Instances of this class must not be garbage collected, as the native memory will be leaked.
    /// </remarks>
    public struct NativeWstringSeq
    {
        private DDS_WstringSeq data;

        /// <summary>
        /// Sequence length
        /// </summary>
        public int Count => (int)this.data._length;

        /// <summary>
        /// Maximum capacity
        /// </summary>
        public uint Max => this.data._maximum;

        /// <summary>
        /// Absolute maximum capacity
        /// </summary>
        public uint AbsoluteMax => this.data._absolute_maximum;

        /// <summary>
        /// Subscript accessor
        /// </summary>
        /// <param name="i">Index</param>
        /// <returns>Element by reference</returns>
        public ref NativeWstring GetElement(int i)
        {
            // No bounds check is made here, so callers must keep i below the allocated maximum or
            // they will read past the contiguous buffer.
            return ref Unsafe.Add(ref GetBuffer(), i);
        }

        /// <summary>
        /// Initialize this instance
        /// </summary>
        /// <param name="max">Maximum length</param>
        /// <param name="absoluteMax">Maximum absolute length</param>
        /// <param name="maxStrLen">Maximum length for the strings</param>
        /// <param name="allocateMemory">Allocate memory, or only clear if false</param>
        public void Initialize(int max, int absoluteMax, int maxStrLen, bool allocateMemory)
        {
            if (allocateMemory)
            {
                DDS_WstringSeq.initialize(out this.data);
                this.data._absolute_maximum = (uint)absoluteMax;
                // The absolute maximum is set before growing, so the native buffer is sized
                // against the caller's bound.
                this.SetMaximum(max);
                if (this.data._contiguous_buffer != IntPtr.Zero)
                {
                    // Each of the max slots is pre-sized for maxStrLen wide characters plus a
                    // terminator. An unbounded limit (int.MaxValue) gets a single slot for the
                    // terminator, which avoids overflowing the size.
                    GlobalFunctions.RENLAREXCdrType_initStringArray(
                        this.data._contiguous_buffer,
                        (uint)max,
                        (uint)(maxStrLen == int.MaxValue ? 0 : maxStrLen) + 1,
                        RENLAREXCdrPrimitiveType.RENLAREX_CDR_WCHAR_TYPE);
                }
            }
            else
            {
                // Without allocation the existing buffer is kept and only emptied, so its elements
                // can be reused on the next marshal.
                DDS_WstringSeq.set_length(ref this.data, 0);
            }
        }

        /// <summary>
        /// Destroy the instance, freeing its allocated memory
        /// </summary>
        public void Destroy()
        {
            DDS_WstringSeq.finalize(ref this.data);
        }

        /// <summary>
        /// Marshal a managed sequence to native
        /// </summary>
        /// <param name="managedList">Managed sequence to convert</param>
        /// <param name="maxStrLen">Maximum string length</param>
        public void ToNative(
            ISequence<string> managedList,
            int maxStrLen)
        {
            var newLength = managedList.Count;
            // The length must cover every index before GetElement is used in the loop.
            this.EnsureLength(newLength);
            for (var i = 0; i < newLength; i++)
            {
                ref var element = ref this.GetElement(i);
                // Only unset elements are checked and pre-sized here. An element that already
                // holds storage is handed straight to its own ToNative with the limit.
                if (!element.IsSet)
                {
                    if (managedList[i].Length > maxStrLen)
                    {
                        throw new InvalidOperationException($"Serialization error. {managedList[i]} has length ({managedList[i].Length}) above maximum of {maxStrLen}");
                    }
                    // Unbounded strings are not pre-allocated here, and their storage is left to
                    // the element's own marshaling.
                    if (maxStrLen != int.MaxValue)
                    {
                        element.Initialize(maxStrLen, true);
                    }
                }
                element.ToNative(managedList[i], maxStrLen);
            }
            // The length is published only after every element is written, so an exception part
            // way through leaves the previous length in place.
            this.SetLength(newLength);
        }

        /// <summary>
        /// Marshal a native sequence to managed
        /// </summary>
        /// <param name="managedList">Sequence where to append the marshaled elements</param>
        public void FromNative(
            ISequence<string> managedList)
        {
            var length = this.Count;
            for (var i = 0; i < length; i++)
            {
                ref var element = ref this.GetElement(i);
                // Existing managed entries are overwritten in place, and entries are appended only
                // past the current count, to avoid reallocating the list.
                if (i >= managedList.Count)
                {
                    managedList.Add(element.FromNative());
                }
                else
                {
                    ((IList<string>)managedList)[i] = element.FromNative();
                }
            }
            // Trailing managed entries beyond the native length are dropped, so the list always
            // ends up exactly Count long.
            if (length < managedList.Count)
            {
                managedList.RemoveRange(length, managedList.Count - length);
            }
        }

        private void EnsureLength(int newLength)
        {
            // The sequence never shrinks here. A shorter request keeps the current length until
            // SetLength lowers it.
            if (newLength <= this.Count)
            {
                return;
            }
            // The comparison is done in long because AbsoluteMax is unsigned and may exceed
            // int.MaxValue.
            if (newLength > (long)this.AbsoluteMax)
            {
                throw new InvalidOperationException(
                    $"Requesting length of {newLength} above absolute maximum of {this.AbsoluteMax}");
            }
            ReturnCode.CheckResult(DDS_WstringSeq.ensure_length(
                ref this.data,
                newLength,
                newLength));
        }

        private void SetLength(int newLength)
        {
            this.data._length = (uint)newLength;
        }

        private void SetMaximum(int newMax)
        {
            var max = this.Max;
            if (newMax == max)
            {
                return;
            }
            // Native maximums can only grow, and asking for a smaller one is rejected rather than
            // ignored.
            if (newMax < max)
            {
                throw new NotSupportedException(
                    "Shrinking a native sequence is not supported");
            }
            ReturnCode.CheckResult(DDS_WstringSeq.set_maximum(
                ref this.data,
                newMax));
        }

        [SuppressMessage("Style", "IDE0032:Use auto property", Justification = "Is backed by fixed size buffer")]
        private unsafe ref NativeWstring GetBuffer()
        {
            // The native contiguous buffer is reinterpreted as NativeWstring elements, so the two
            // layouts must match.
            return ref Unsafe.AsRef<NativeWstring>(
                (void*)this.data._contiguous_buffer);
        }
    }
}
