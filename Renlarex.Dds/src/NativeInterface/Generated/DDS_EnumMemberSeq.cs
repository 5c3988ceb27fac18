using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable IDE1006

namespace Renlarex.Dds.NativeInterface.Generated {

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_EnumMemberSeq : INativeSequence<DDS_EnumMemberSeq> {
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
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_initialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_set_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_EnumMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_set_absolute_maximum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_EnumMemberSeq self, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_set_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_EnumMemberSeq self, int new_length);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_ensure_length", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_EnumMemberSeq self, int length, int max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get_reference", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_reference(in DDS_EnumMemberSeq self, int i);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_loan_contiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_EnumMemberSeq self, ref DDS_EnumMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_loan_discontiguous", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_EnumMemberSeq self, ref DDS_EnumMember buffer, int new_length, int new_max);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_unloan", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get_contiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get_discontiguous_buffer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_has_ownership", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_finalize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_EnumMemberSeq self);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_copy_no_alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_EnumMemberSeq self, in DDS_EnumMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_copy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_EnumMemberSeq self, in DDS_EnumMemberSeq src);
        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_EnumMemberSeq_get", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern DDS_EnumMember get(in DDS_EnumMemberSeq self, int i);

        public int Length {
            get {
                return DDS_EnumMemberSeq.get_length(in this);
            }
        }

        public void Initialize() {
            ReturnCode.CheckResult(DDS_EnumMemberSeq.initialize(out this));
        }

        public void Destroy() {
            ReturnCode.CheckResult(DDS_EnumMemberSeq.finalize(ref this));
        }

        public void CopyFrom(ref DDS_EnumMemberSeq other) {
            ReturnCode.CheckResult(DDS_EnumMemberSeq.copy(ref this, in other));
        }

        public void EnsureLength(int length) {
            ReturnCode.CheckResult(DDS_EnumMemberSeq.ensure_length(ref this, length, length));
        }

        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(DDS_EnumMemberSeq.get_reference(in this, index));
        }
    }
}
