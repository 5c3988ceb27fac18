/*
 * Wraps a native sequence of unmanaged elements and copies it to and from .NET arrays or
 * enumerables. CreateFrom fills a new owned sequence, or returns one shared empty instance for
 * empty input, which Dispose leaves alone. The static FromNative and ToNative work on caller-held
 * sequences. GetElement and the delegate form of FromNative give ref access to elements inside
 * native memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal sealed class NativeSeqWrapper<TSequence, TElement> : NativeSeqBase<TSequence>
        where TSequence : struct, INativeSequence<TSequence>
        where TElement : unmanaged
    {
        private NativeSeqWrapper()
        {
        }

        private NativeSeqWrapper(TElement[] elements)
        {
            ToNative(elements, ref this.Native);
        }

        private NativeSeqWrapper(IEnumerable<TElement> elements)
        {
            ToNative(elements, ref Native);
        }

        /// <summary>
        /// Shared by every CreateFrom call with no elements, so Dispose never destroys it.
        /// </summary>
        private static readonly NativeSeqWrapper<TSequence, TElement> empty =
            new NativeSeqWrapper<TSequence, TElement>();

        internal static TElement[] FromNative(ref TSequence native)
        {
            int length = native.Length;
            if (length == 0)
            {
                return Array.Empty<TElement>();
            }

            TElement[] result = new TElement[length];
            for (int i = 0; i < length; i++)
            {
                // Each element is copied out of native memory, so the array stays valid after the
                // sequence is destroyed.
                result[i] = GlobalHelpers.Dereference<TElement>(native.GetReference(i));
            }

            return result;
        }

        internal TManagedElement[] FromNative<TManagedElement>(
            FromNativeDelegate<TManagedElement, TElement> fromNativeTranslation)
        {
            int length = this.Length;
            if (length == 0)
            {
                return Array.Empty<TManagedElement>();
            }

            TManagedElement[] result = new TManagedElement[length];

            for (int i = 0; i < length; i++)
            {
                // The translator receives a ref into native memory, so it can read large elements
                // without copying them, but the reference lasts only as long as the sequence.
                result[i] = fromNativeTranslation.Invoke(ref GetElement(i));
            }

            return result;
        }

        internal static void ToNative(TElement[] elements, ref TSequence native)
        {
            // Initializes and sizes the sequence before writing, discarding earlier contents. If a
            // write throws, the sequence is destroyed so no half-filled native memory is left.
            native.Initialize();
            native.EnsureLength(elements.Length);

            try
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    GlobalHelpers.Assign(native.GetReference(i), elements[i]);
                }
            }
            catch
            {
                native.Destroy();
                throw;
            }
        }

        internal static void ToNative(IEnumerable<TElement> elements, ref TSequence native)
        {
            native.Initialize();
            // The enumerable is walked twice, once by Count and once by foreach, so it has to
            // yield the same elements both times.
            native.EnsureLength(elements.Count());

            try
            {
                int index = 0;
                foreach (TElement element in elements)
                {
                    GlobalHelpers.Assign(native.GetReference(index++), element);
                }
            }
            catch
            {
                native.Destroy();
                throw;
            }
        }

        /// <summary>
        /// The returned ref points into the native buffer and is valid only while the sequence is
        /// neither resized nor destroyed.
        /// </summary>
        internal unsafe ref TElement GetElement(int index)
        {
            TElement* ptr = (TElement*)Native.GetReference(index);
            return ref Unsafe.AsRef<TElement>(ptr);
        }

        internal TElement[] ToArray()
        {
            return FromNative(ref Native);
        }

        public override void Dispose()
        {
            if (this == empty)
            {
                return;
            }
            base.Dispose();
        }

        /// <summary>
        /// Always a new instance, so its Dispose destroys its own sequence, unlike the shared one
        /// from CreateFrom.
        /// </summary>
        internal static NativeSeqWrapper<TSequence, TElement> CreateEmpty()
        {
            return new NativeSeqWrapper<TSequence, TElement>();
        }

        internal static NativeSeqWrapper<TSequence, TElement> CreateFrom(TElement[] elements)
        {
            if (elements.Length == 0)
            {
                return empty;
            }

            return new NativeSeqWrapper<TSequence, TElement>(elements);
        }

        internal static NativeSeqWrapper<TSequence, TElement> CreateFrom(IEnumerable<TElement> elements)
        {
            if (!elements.Any())
            {
                return empty;
            }

            return new NativeSeqWrapper<TSequence, TElement>(elements);
        }
    }
}
