using Renlarex.Dds.NativeInterface.Generated;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    /// <summary>
    /// The <see cref="CString"/> wraps a C string provided such that it can be used to automatically free memory as part of a <code>using</code> statement.
    /// </summary>
    /// <example>
    /// Here is an example for typical usage:
    /// <code>
    /// using (CString cString = "Test")
    /// {
	///     nativeFunction(0, cString.Ptr); // Ptr is an IntPtr of the underlying char* pointer
    /// }
    /// </code>
    /// </example>
    internal struct CString : IDisposable
    {
        /// <summary>
        /// Pointer address of the C String allocated in memory.
        /// </summary>
        public IntPtr Ptr { get; private set; }
        /// <summary>
        /// Initializes the <see cref="CString"/> from a managed string. Does a <code>strdup</code> on the contents of the managed String.
        /// </summary>
        /// <param name="str">The managed string that contents are copied</param>
        public CString(string str)
        {
            // A null string gives a zero pointer, which Dispose then skips and ToString returns as
            // null.
            if (str != null)
            {
                Ptr = Marshal.StringToHGlobalAnsi(str);
            }
            else
            {
                Ptr = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Initializes the <see cref="CString"/> with a given size for the pointer.
        /// </summary>
        /// <param name="size">The size to be allocated.</param>
        public CString(int size)
        {
            // The buffer is uninitialized; the caller must write a terminator before reading it
            // back through ToString.
            Ptr = Marshal.AllocHGlobal(size);
        }
        /// <summary>
        /// Returns the address pointer of the C String allocated structure.
        /// </summary>
        /// <param name="nativeString">Structure whose pointer address is returned.</param>
        /// <returns>Address pointer of the C String allocated in memory.</returns>
        public static implicit operator IntPtr(CString nativeString) { return nativeString.Ptr; }
        /// <summary>
        /// Returns the <see cref="CString"/> structure based on the given managed string.
        /// </summary>
        /// <param name="str">Managed string to be converted.</param>
        /// <returns>The <see cref="CString"/> created from the managed string.</returns>
        public static implicit operator CString(string str) { return new CString(str); }
        /// <summary>
        /// Overrides the IDisposable.Dispose to release the allocated memony.
        /// </summary>
        public void Dispose()
        {
            // Resetting Ptr only affects this copy of the struct; another copy made by value still
            // holds the old address, so disposing it too would free the memory twice.
            if (Ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(Ptr);
                this.Ptr = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Overrides the <see cref="object.ToString"/> and returns the contents of the C String pointer.
        /// </summary>
        /// <returns>The managed copy of the C String.</returns>
        public override string ToString()
        {
            return Marshal.PtrToStringAnsi(this.Ptr);
        }
    }

    /// <summary>
    /// UTF-8 counterpart of CString whose memory comes from the native library's string allocator,
    /// so it must be released with DDS_String_free rather than FreeHGlobal.
    /// </summary>
    internal struct CStringUtf8 : IDisposable
    {
        public IntPtr Ptr { get; private set; }
        public CStringUtf8(string str)
        {
            Ptr = StringHelper.ToNativeUtf8(str);
        }

        public static implicit operator IntPtr(CStringUtf8 nativeString) { return nativeString.Ptr; }
        public static implicit operator CStringUtf8(string str) { return new CStringUtf8(str); }
        public void Dispose()
        {
            if (Ptr != IntPtr.Zero)
            {
                GlobalFunctions.DDS_String_free(Ptr);
                this.Ptr = IntPtr.Zero;
            }
        }

        public override string ToString()
        {
            return StringHelper.FromNativeUtf8(Ptr);
        }
    }

    internal static partial class StringHelper
    {
        internal static string FromNative(IntPtr str)
        {
            return str == IntPtr.Zero? null : Marshal.PtrToStringAnsi(str);
        }

        internal static string FromNativeUtf8AndDelete(IntPtr str)
        {
            string value = FromNativeUtf8(str);
            GlobalFunctions.DDS_String_free(str);
            return value;
        }

        /// <summary>
        /// Reads UTF-16 up to the first zero char, then releases the native wide string; the
        /// pointer is no longer valid afterwards.
        /// </summary>
        internal static string FromNativeUtf16AndDelete(IntPtr str)
        {
            string value;
            unsafe
            {
                value = new string((char*)str);
            }
            GlobalFunctions.DDS_Wstring_free(str);
            return value;
        }

        /// <summary>
        /// Passes the address of the caller's pointer field so that the native replace can free or
        /// reallocate the old string and store the new address in place; the ANSI copy is freed
        /// after the call returns.
        /// </summary>
        internal static unsafe void ToNative(this string str, ref IntPtr nativePtr)
        {
            IntPtr nativeStrPointerOfPointer = new IntPtr(Unsafe.AsPointer(ref nativePtr));
            using (CString tmp = str)
            {
                GlobalFunctions.DDS_String_replace(nativeStrPointerOfPointer, tmp);
            }
        }

        /// <summary>
        /// Allocates an unmanaged CStringUtf8, and encodes the given managed string into it.
        /// </summary>
        /// <param name="str">Managed string to encode and allocate</param>
        /// <returns>Pointer to a created, allocated CStringUtf8</returns>
        public static IntPtr ToNativeUtf8(string str)
        {
            if (str == null)
            {
                return IntPtr.Zero;
            }
            else
            {
                // GetMaxByteCount reserves the worst case, 3 bytes per UTF-16 unit plus 3 spare,
                // e.g. 10 chars give 33 bytes.
                int size = Encoding.UTF8.GetMaxByteCount(str.Length);
                IntPtr nativeStrPointer = ReturnCode.CheckResult(GlobalFunctions.DDS_String_alloc(size));
                ToNativeUtf8Impl(str, nativeStrPointer, size);
                return nativeStrPointer;
            }
        }

        /// <summary>
        /// Encodes a managed string in an already allocated unmanaged CStringUtf8
        /// </summary>
        /// <param name="str">Managed string to encode</param>
        /// <param name="nativeStr">Allocated unmanaged CStringUtf8</param>
        /// <param name="maxBytes">Maximum number of bytes allocated for the CStringUtf8</param>
        public static void ToNativeUtf8(string str, IntPtr nativeStr, int maxBytes)
        {
            // Null is written as an empty string, so the native buffer always gets at least a
            // terminator.
            if (str == null)
            {
                str = String.Empty;
            }
            try
            {
                ToNativeUtf8Impl(str, nativeStr, maxBytes);
            }
            catch (ArgumentException ae)
            {
                // GetBytes throws ArgumentException when the encoded bytes do not fit into
                // maxBytes; it is rethrown with the limit in the message.
                throw new ArgumentException(String.Format("serialization failure: string length exceeds maximum ({0})", maxBytes), ae);
            }
        }

        /// <summary>
        /// Converts a managed character to an unmanaged, UTF-8 encoded character.
        /// </summary>
        /// <param name="c">The managed character</param>
        /// <returns>The unmanaged character</returns>
        public static byte ToNativeUtf8(char c)
        {
            // Only chars 0 to 255 fit in a single IDL char byte; they are stored as their code
            // value, not UTF-8 encoded.
            if (c > byte.MaxValue)
            {
                throw new ArgumentException(String.Format("Character can't be stored in a single IDL char: '{0}' ({1})", c, (int)c));
            }
            return (byte)c;
        }

        /// <summary>
        /// Converts a managed array of characters to an unmanaged, UTF-8 encoded array of characters
        /// </summary>
        /// <param name="charArray">The managed array of characters</param>
        /// <returns>The unmanaged array of characters</returns>
        public static byte[] ToNativeUtf8(char[] charArray)
        {
            return charArray.Select(c => ToNativeUtf8(c)).ToArray();
        }

        private static unsafe void ToNativeUtf8Impl(string str, IntPtr nativeStr, int maxBytes)
        {
            
            int nativeStrNumBytes;
            byte* arrayPointer = (byte*)nativeStr;
            fixed (char* charPointer = str)
            {
                nativeStrNumBytes = Encoding.UTF8.GetBytes(charPointer, str.Length, arrayPointer, maxBytes);
            }
            // The terminator goes at index nativeStrNumBytes, one past the encoded bytes, so the
            // buffer needs maxBytes plus one byte to hold a string that fills maxBytes.
            arrayPointer[nativeStrNumBytes] = 0x0;

        }
    }
}
