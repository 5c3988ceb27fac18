using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable IDE1006

namespace Renlarex.Dds.NativeInterface.Generated {

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_UnionMemberSeq : INativeSequence<DDS_UnionMemberSeq> {
        internal System.IntPtr _contiguous_buffer;
        internal System.IntPtr _discontiguous_buffer;
        internal System.IntPtr _read_token1;
        internal System.IntPtr _read_token2;
        internal uint _maximum;
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_initialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_set_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_UnionMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_set_absolute_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_UnionMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_set_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_UnionMemberSeq self, int new_length);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_ensure_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_UnionMemberSeq self, int length, int max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get_reference", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_reference(in DDS_UnionMemberSeq self, int i);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_loan_contiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_UnionMemberSeq self, ref DDS_UnionMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_loan_discontiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_UnionMemberSeq self, ref DDS_UnionMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_unloan", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get_contiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get_discontiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_has_ownership", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_finalize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_UnionMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_copy_no_alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_UnionMemberSeq self, in DDS_UnionMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_copy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_UnionMemberSeq self, in DDS_UnionMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_UnionMemberSeq_get", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_UnionMember get(in DDS_UnionMemberSeq self, int i);

        public int Length {
            get {
                return DDS_UnionMemberSeq.get_length(in this);
            }
        }

        public void Initialize() {
            ReturnCode.CheckResult(DDS_UnionMemberSeq.initialize(out this));
        }

        public void Destroy() {
            ReturnCode.CheckResult(DDS_UnionMemberSeq.finalize(ref this));
        }

        public void CopyFrom(ref DDS_UnionMemberSeq other) {
            ReturnCode.CheckResult(DDS_UnionMemberSeq.copy(ref this, in other));
        }

        public void EnsureLength(int length) {
            ReturnCode.CheckResult(DDS_UnionMemberSeq.ensure_length(ref this, length, length));
        }

        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(DDS_UnionMemberSeq.get_reference(in this, index));
        }
    }
}
