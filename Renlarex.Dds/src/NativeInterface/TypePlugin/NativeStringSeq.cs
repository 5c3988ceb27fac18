/*
 * Wraps a DDS_StringSeq whose contiguous buffer holds NativeString slots, and converts it to and
 * from managed string sequences. Initialize sets the absolute and current maximums and pre-sizes
 * every slot. ToNative grows the length within the absolute maximum, fills each slot, and then
 * records the new length. FromNative overwrites, appends to or trims a managed list so that it
 * matches the native length. Shrinking the maximum is refused, and Destroy hands the whole
 * sequence to the native finalizer.
 */
using System;
using System.Runtime.CompilerServices;
using Omg.Types;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Types;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeStringSeq
    {
        private DDS_StringSeq data;

        public int Count => (int)data._length;

        public uint Max => data._maximum;

        public uint AbsoluteMax => data._absolute_maximum;

        /// <summary>
        /// The index is not checked against Count or Max. Callers keep it inside the buffer, and
        /// ToNative ensures the length first.
        /// </summary>
        public ref NativeString GetElement(int i)
        {
            return ref Unsafe.Add(ref GetBuffer(), i);
        }

        public void Initialize(int max, int absoluteMax, int maxStrLen, bool allocateMemory)
        {
            if (allocateMemory)
            {
                DDS_StringSeq.initialize(out data);

                // The absolute maximum is stored directly. Later EnsureLength calls are the only
                // ones that compare against it.
                data._absolute_maximum = (uint)absoluteMax;
                SetMaximum(max);

                if (data._contiguous_buffer != IntPtr.Zero)
                {
                    // Each of the max slots gets room for maxStrLen + 1 bytes. An unbounded length
                    // becomes 0 + 1, a lone terminator, because NativeString.ToNative reallocates
                    // unbounded strings to fit.
                    GlobalFunctions.RENLAREXCdrType_initStringArray(data._contiguous_buffer,
                                                               (uint)max,
                                                               (uint)(maxStrLen == int.MaxValue ? 0 : maxStrLen) + 1,
                                                               RENLAREXCdrPrimitiveType.RENLAREX_CDR_CHAR_TYPE);
                }
            }
            else
            {
                // Without allocation, the existing buffer is kept and only the length is reset to
                // zero.
                DDS_StringSeq.set_length(ref data, 0);
            }
        }

        public void Destroy()
        {
            DDS_StringSeq.finalize(ref data);
        }

        public void ToNative(ISequence<string> managedList, int maxStrLen)
        {
            // Default to what was already there and don't change
            var len = managedList.Count;
            EnsureLength(len);

            for (int index = 0; index < len; ++index)
            {
                ref var item = ref GetElement(index);

                if (!item.IsSet)
                {
                    // validate string length - must be done here as this sequence can also be part of a MemberwiseSerializable type
                    // (i.e. when the sequence is fixed size in which case we cannot validate in CheckBounds at the top level annot-type)
                    // also it must be done before and explicit call to .Initialize
                    if (managedList[index].Length > maxStrLen)
                    {
                        throw new InvalidOperationException($"Serialization error. {managedList[index]} has length ({managedList[index].Length}) above maximum of {maxStrLen}");
                    }

                    // Unbounded slots are not allocated here, since NativeString.ToNative
                    // reallocates them to the size of the string.
                    if (maxStrLen != Int32.MaxValue)
                    {
                        item.Initialize(maxStrLen, true);
                    }
                }

                item.ToNative(managedList[index], maxStrLen);
            }
            // SetLength writes _length directly, so a list shorter than before truncates the
            // sequence and leaves the slots past the new length allocated.
            SetLength(len);
        }

        public void FromNative(ISequence<string> managedList)
        {
            // Update any existing elements
            var len = Count;
            for (int i = 0; i < len; ++i)
            {
                ref var item = ref GetElement(i);

                if (i >= managedList.Count)
                {
                    managedList.Add(item.FromNative());
                }
                else
                {
                    managedList[i] = item.FromNative();
                }
            }
            // Remove any remaining
            if (len < managedList.Count)
            {
                // Example: a native Count of 2 with a managed list of 4 overwrites indices 0 and
                // 1, then RemoveRange(2, 2) drops the rest.
                managedList.RemoveRange(len, managedList.Count - len);
            }
        }

        void SetLength(int newLength)
        {
            data._length = (uint)newLength;
        }

        void EnsureLength(int newLength)
        {
            if (newLength > Count)
            {
                // Example: with Count 2 and AbsoluteMax 4, a request for 5 throws, while a request
                // for 4 grows the sequence through ensure_length.
                if (newLength > AbsoluteMax)
                {
                    throw new InvalidOperationException($"Requesting length of {newLength} above absolute maximum of {AbsoluteMax}");
                }

                DDS_StringSeq.ensure_length(ref data, newLength, newLength).CheckResult();
            }
        }

        void SetMaximum(int newMax)
        {
            var currentMax = Max;
            // An equal maximum does nothing and a smaller one throws, so only growth reaches
            // set_maximum.
            if (newMax != currentMax)
            {
                if (newMax < currentMax)
                {
                    throw new NotSupportedException("Shrinking a native sequence is not supported");
                }
                DDS_StringSeq.set_maximum(ref data, newMax).CheckResult();
            }
        }

        private unsafe ref NativeString GetBuffer()
            => ref Unsafe.AsRef<NativeString>(data._contiguous_buffer.ToPointer());
    }
}
