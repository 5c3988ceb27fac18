/*
 * Moves string lists between .NET and a native DDS_StringSeq. CreateFrom copies each string into
 * unmanaged ANSI memory and stores the pointers in a sequence this object owns. Dispose frees
 * those strings slot by slot before finalizing the sequence. Empty input yields one shared
 * instance whose Dispose does nothing. ToList reads a wrapped sequence back, and the static
 * FromNative and ToNative convert a caller-held sequence without any wrapper object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal sealed class CStringSeq : IDisposable
    {
        public DDS_StringSeq Native;
        /// <summary>
        /// True only when the constructor allocated the element strings, so Dispose knows it has to
        /// free them.
        /// </summary>
        private readonly bool isOwned;

        private CStringSeq()
        {
            DDS_StringSeq.initialize(out Native);
            isOwned = false;
        }

        /// <summary>
        /// count comes from a prior Count() over the same elements, which are enumerated again
        /// here. Slots are sized to count before any string is written, so three strings give a
        /// length-3 sequence filled at indexes 0 to 2.
        /// </summary>
        private CStringSeq(IEnumerable<string> elements, int count)
        {
            isOwned = true;
            DDS_StringSeq.initialize(out Native);
            ReturnCode.CheckResult(DDS_StringSeq.ensure_length(ref Native, count, count));

            try
            {
                int index = 0;
                foreach (string item in elements)
                {
                    IntPtr elementPtr = Marshal.StringToHGlobalAnsi(item);
                    GlobalHelpers.AssignToDoublePointer<byte>(
                        ReturnCode.CheckResult(DDS_StringSeq.get_reference(in Native, index)),
                        elementPtr);
                    index++;
                }
            }
            catch (Exception)
            {
                // Releases the sequence through Dispose before the exception continues to the
                // caller.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Reads each slot as a pointer to an ANSI string. An empty sequence returns a shared empty
        /// array rather than a new list.
        /// </summary>
        internal IList<string> ToList()
        {
            int length = DDS_StringSeq.get_length(in Native);
            if (length == 0)
            {
                return Array.Empty<string>();
            }

            var result = new List<string>(length);
            for (int i = 0; i < length; i++)
            {
                IntPtr elementPtr = DDS_StringSeq.get_reference(in Native, i);
                result.Add(Marshal.PtrToStringAnsi(GlobalHelpers.Dereference<IntPtr>(elementPtr)));
            }

            return result;
        }

        /// <summary>
        /// Shared instance handed out by CreateFrom for empty input. Dispose skips it so it stays
        /// usable by every caller.
        /// </summary>
        private static readonly CStringSeq empty = new CStringSeq();

        public void Dispose()
        {
            if (this == empty)
            {
                return;
            }

            int length = DDS_StringSeq.get_length(in Native);
            if (isOwned)
            {
                for (int i = 0; i < length; i++)
                {
                    // Each slot is nulled after its string is freed, so finalize does not act on
                    // memory already released here.
                    IntPtr elementPtr = DDS_StringSeq.get_reference(in Native, i);
                    Marshal.FreeHGlobal(GlobalHelpers.Dereference<IntPtr>(elementPtr));
                    GlobalHelpers.AssignNullToDoublePointer(elementPtr);
                }
            }

            DDS_StringSeq.finalize(ref Native);
        }

        /// <summary>
        /// Returns a fresh non-owning instance, unlike CreateFrom on empty input, so disposing it
        /// finalizes its own sequence.
        /// </summary>
        public static CStringSeq CreateEmpty()
        {
            return new CStringSeq();
        }

        public static CStringSeq CreateFrom(IEnumerable<string> elements)
        {
            int count = elements.Count();
            if (count == 0)
            {
                return empty;
            }

            return new CStringSeq(elements, count);
        }

        internal static string[] FromNative(
            ref DDS_StringSeq native)
        {
            int length = native.Length;
            if (length == 0)
            {
                return Array.Empty<string>();
            }

            string[] result = new string[length];
            for (int i = 0; i < length; i++)
            {
                IntPtr ptr = ReturnCode.CheckResult(DDS_StringSeq.get(in native, i));
                result[i] = StringHelper.FromNative(ptr);
            }

            return result;
        }

        internal static void ToNative(
            IList<string> elements,
            ref DDS_StringSeq native)
        {
            // The sequence is initialized here, so earlier contents of native are not kept. On
            // failure it is destroyed and the exception is rethrown.
            native.Initialize();
            native.EnsureLength(elements.Count);

            try
            {
                for (int i = 0; i < elements.Count; i++)
                {
                    IntPtr ptr = native.GetReference(i);
                    // The temporary CString exists only for the DDS_String_replace call into slot
                    // i.
                    using (CString cString = (CString)elements[i])
                    {
                        ReturnCode.CheckResult(
                            GlobalFunctions.DDS_String_replace(
                                ptr,
                                (IntPtr)cString));
                    }
                }
            }
            catch
            {
                native.Destroy();
                throw;
            }
        }
    }
}
