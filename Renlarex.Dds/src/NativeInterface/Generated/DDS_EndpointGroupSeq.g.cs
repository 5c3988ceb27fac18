using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_EndpointGroupSeq : INativeSequence<DDS_EndpointGroupSeq>
    {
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

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_EndpointGroupSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_EndpointGroupSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_EndpointGroupSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_EndpointGroupSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_EndpointGroupSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_EndpointGroupSeq self, ref DDS_EndpointGroup_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_EndpointGroupSeq self, ref DDS_EndpointGroup_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_EndpointGroupSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_EndpointGroupSeq self, in DDS_EndpointGroupSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_EndpointGroupSeq self, in DDS_EndpointGroupSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_EndpointGroup_t get(in DDS_EndpointGroupSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_EndpointGroupSeq_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_EndpointGroupSeq left, in DDS_EndpointGroupSeq right);

        public int Length => get_length(this);

        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_EndpointGroupSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(this, index));
        }
    }
}
