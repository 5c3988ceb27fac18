// Missing piece of the vendored DDS library: the copies between a native sequence and a sample
// member declared as Omg.Types.ISequence<T>. A Renlarex.Types.Sequence<T> is copied in one block
// through its buffer; any other list goes through an array.
using Omg.Types;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public unsafe partial struct NativeSeq
    {
        public void ToNative<T>(ISequence<T> list) where T : unmanaged
        {
            if (list is Types.Sequence<T> sequence)
            {
                ToNative<T>(sequence);
                return;
            }
            var elements = new T[list.Count];
            list.CopyTo(elements, 0);
            ToNative<T>(elements);
        }

        public void FromNative<T>(ISequence<T> list) where T : unmanaged
        {
            if (list is Types.Sequence<T> sequence)
            {
                FromNative<T>(sequence);
                return;
            }
            T[] elements = FromNative<T>(new T[Count]);
            list.Clear();
            for (int i = 0; i < Count; i++)
            {
                list.Add(elements[i]);
            }
        }
    }
}
