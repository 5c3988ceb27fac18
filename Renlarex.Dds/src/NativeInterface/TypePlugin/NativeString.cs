/*
 * Wraps a pointer to a null-terminated UTF-8 string in native memory, which the DDS string
 * functions allocate and free. Initialize allocates a buffer and makes it empty. ToNative writes a
 * managed string into it and first grows it when the bound is Int32.MaxValue. FromNative reads the
 * string back through StringHelper. The Optional variants treat a zero pointer as an absent
 * member: a read returns null, and a write allocates or frees as needed.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeString
    {
#pragma warning disable 0169, 0649
        // There must be 1 field here for the compile to succeed.
        private IntPtr data;
#pragma warning restore 0169, 0649

        internal bool IsSet => data != IntPtr.Zero;

        // We cannot have a default constructor

        public void Initialize(int size, bool allocateMemory)
        {
            if (allocateMemory)
            {
                // Writing a zero first byte turns the new buffer into a valid empty string before
                // any value is copied in.
                data = GlobalFunctions.DDS_String_alloc(size).CheckResult();
                unsafe
                {
                    var a = (byte*)data;
                    *a = (byte)0;
                }
            }
            else
            {
                // Without allocation, an existing buffer is reset to empty in place, and a zero
                // pointer is left alone.
                if (data != IntPtr.Zero)
                {
                    unsafe
                    {
                        var a = (byte*)data;
                        *a = (byte)0;
                    }
                }
            }
        }

        public void Destroy()
        {
            if (IsSet)
            {
                GlobalFunctions.DDS_String_free(data);
                data = IntPtr.Zero;
            }
        }

        public string FromNative()
        {
            return StringHelper.FromNativeUtf8(data);
        }

        public string FromNativeOptional()
        {
            if (!IsSet)
            {
                return null;
            }

            return FromNative();
        }

        public void ToNative(string managedData, int maxLength)
        {
            if (managedData == null)
            {
                throw new ArgumentNullException("serialization failure: string cannot be null");
            }

            // If the sequence has infinite size we have to resize it
            if (maxLength == Int32.MaxValue)
            {
                // An unbounded string gets a buffer sized by GetMaxByteCount, which covers the
                // worst-case UTF-8 length. For "abc" that is (3 + 1) * 3 = 12 bytes.
                RENLAREXOsapiHeap.reallocateStringFunc(ref data,
                                                  Encoding.UTF8.GetMaxByteCount(managedData.Length))
                    .CheckResult();
            }

            StringHelper.ToNativeUtf8(managedData, data, maxLength);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="managedData">managed elements</param>
        public void ToNativeOptional(string managedData, int maxLength)
        {
            // A null managed string means that this member is absent
            if (!IsSet)
            {
                // initialize the sequence if we need to
                if (managedData != null && maxLength != Int32.MaxValue)
                {
                    // A bounded string is allocated once at its maximum length and then reused. An
                    // unbounded one is skipped here because ToNative reallocates it to fit.
                    Initialize(maxLength, true);
                }
            }
            else if (managedData == null)
            {
                // A null value while a buffer is held frees it, which leaves the member absent and
                // skips the copy below.
                Destroy();
            }

            if (managedData != null)
            {
                ToNative(managedData, maxLength);
            }
        }

    }
}
