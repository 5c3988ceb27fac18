using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable IDE1006

namespace Renlarex.Dds.NativeInterface.Generated {

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ValueMemberSeq : INativeSequence<DDS_ValueMemberSeq> {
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
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_initialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_set_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_ValueMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_set_absolute_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_ValueMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_set_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_ValueMemberSeq self, int new_length);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_ensure_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_ValueMemberSeq self, int length, int max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get_reference", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_reference(in DDS_ValueMemberSeq self, int i);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_loan_contiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_ValueMemberSeq self, ref DDS_ValueMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_loan_discontiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_ValueMemberSeq self, ref DDS_ValueMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_unloan", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get_contiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get_discontiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_has_ownership", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_finalize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_ValueMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_copy_no_alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_ValueMemberSeq self, in DDS_ValueMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_copy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_ValueMemberSeq self, in DDS_ValueMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_ValueMemberSeq_get", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_ValueMember get(in DDS_ValueMemberSeq self, int i);

        public int Length {
            get {
                return DDS_ValueMemberSeq.get_length(in this);
            }
        }

        public void Initialize() {
            ReturnCode.CheckResult(DDS_ValueMemberSeq.initialize(out this));
        }

        public void Destroy() {
            ReturnCode.CheckResult(DDS_ValueMemberSeq.finalize(ref this));
        }

        public void CopyFrom(ref DDS_ValueMemberSeq other) {
            ReturnCode.CheckResult(DDS_ValueMemberSeq.copy(ref this, in other));
        }

        public void EnsureLength(int length) {
            ReturnCode.CheckResult(DDS_ValueMemberSeq.ensure_length(ref this, length, length));
        }

        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(DDS_ValueMemberSeq.get_reference(in this, index));
        }
    }
}
