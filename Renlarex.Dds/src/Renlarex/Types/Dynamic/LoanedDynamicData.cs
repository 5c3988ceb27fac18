// Missing piece of the vendored DDS library: a member of a DynamicData borrowed for direct
// access; disposing the loan gives the member back to its owner.
using System;

namespace Renlarex.Types.Dynamic
{
    public sealed class LoanedDynamicData : IDisposable
    {
        private readonly DynamicData owner;

        private bool returned;

        internal LoanedDynamicData(DynamicData owner, DynamicData data)
        {
            this.owner = owner;
            Data = data;
        }

        /// <summary>The borrowed member; it must not be used after Dispose.</summary>
        public DynamicData Data { get; }

        /// <summary>Returns the loan once; later calls do nothing.</summary>
        public void Dispose()
        {
            if (returned)
            {
                return;
            }
            returned = true;
            owner.Native.UnbindComplexMember(Data.Native);
        }
    }
}
