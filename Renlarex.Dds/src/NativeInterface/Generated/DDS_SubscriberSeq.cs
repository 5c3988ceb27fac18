using System;
using System.Linq.Expressions;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
namespace Renlarex.Dds.NativeInterface.Generated {
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct DDS_SubscriberSeq : INativeSequence<DDS_SubscriberSeq> {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal uint _maximum;
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        public int Length  => get_length(this);
    }
}
