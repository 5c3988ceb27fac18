/*
 * Base for disposable owners of one native sequence struct. The constructor initializes Native and
 * Dispose destroys it.
 */
using Renlarex.Dds.NativeInterface.Generated;
using System;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal abstract class NativeSeqBase<TSequence> : IDisposable
        where TSequence : struct, INativeSequence<TSequence>
    {
        public TSequence Native;

        private protected NativeSeqBase()
        {
            Native.Initialize();
        }

        internal int Length => Native.Length;

        public virtual void Dispose()
        {
            Native.Destroy();
        }
    }
}
