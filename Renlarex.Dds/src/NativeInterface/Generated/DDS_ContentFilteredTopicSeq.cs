using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated {
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ContentFilteredTopicSeq
        : INativeSequence<DDS_ContentFilteredTopicSeq>

        {
        public int Length => DDS_ContentFilteredTopicSeq.get_length(in this);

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

        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_ContentFilteredTopicSeq self, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_ContentFilteredTopicSeq self, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_ContentFilteredTopicSeq self, int new_length);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_ContentFilteredTopicSeq self, int length, int max);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_ContentFilteredTopicSeq self, int i);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_ContentFilteredTopicSeq self,
            ref IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_ContentFilteredTopicSeq self,
            ref IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_ContentFilteredTopicSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_ContentFilteredTopicSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_ContentFilteredTopicSeq self,
            in DDS_ContentFilteredTopicSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_ContentFilteredTopicSeq self, in DDS_ContentFilteredTopicSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopicSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get(in DDS_ContentFilteredTopicSeq self, int i);

        public void Initialize() => ReturnCode.CheckResult(initialize(out this));
        public void Destroy() => ReturnCode.CheckResult(finalize(ref this));
        public void CopyFrom(ref DDS_ContentFilteredTopicSeq other)
            => ReturnCode.CheckResult(copy(ref this, in other));
        public void EnsureLength(int length)
            => ReturnCode.CheckResult(ensure_length(ref this, length, length));

        public IntPtr GetReference(int index)
            => ReturnCode.CheckResult(get_reference(in this, index));
    }
}   // namespace Renlarex.Dds.NativeInterface.Generated
