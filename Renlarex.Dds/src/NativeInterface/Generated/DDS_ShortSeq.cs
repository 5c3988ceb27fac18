using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct DDS_ShortSeq {
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_initialize")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get_maximum")]
        internal static extern int get_maximum([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_set_maximum")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_maximum(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_set_absolute_maximum")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_absolute_maximum(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get_length")]
        internal static extern int get_length([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_set_length")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_length(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int new_length);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_ensure_length")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ensure_length(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int length, int max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get_reference")]
        internal static extern System.IntPtr get_reference([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_loan_contiguous")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_contiguous(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, System.IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_loan_discontiguous")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_discontiguous(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, System.IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_unloan")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get_contiguous_buffer")]
        internal static extern System.IntPtr get_contiguous_buffer([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get_discontiguous_buffer")]
        internal static extern System.IntPtr get_discontiguous_buffer([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_has_ownership")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean has_ownership([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_finalize")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_copy_no_alloc")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean copy_no_alloc(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, [In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_copy")]
        internal static extern System.IntPtr copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, [In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_get")]
        internal static extern short get([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self, int i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_unloan_and_finalize_w_memory_manager")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan_and_finalize_w_memory_manager(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_ShortSeq_equals")]
        internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals([In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq left, [In] in global::Renlarex.Dds.NativeInterface.Generated.DDS_ShortSeq right);
        internal System.IntPtr _contiguous_buffer;
        internal System.IntPtr _discontiguous_buffer;
        internal System.IntPtr _read_token1;
        internal System.IntPtr _read_token2;
        internal uint _maximum;
        internal uint _length;
        internal int _sequence_init;
        internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean _owned;
        internal global::Renlarex.Dds.NativeInterface.Generated.DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal global::Renlarex.Dds.NativeInterface.Generated.DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
    }
    internal partial struct DDS_ShortSeq : Helpers.INativeSequence<DDS_ShortSeq> {
        public int Length {
            get {
                return get_length(in this);
            }
        }
        public void Initialize() {
            global::Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(initialize(out this));
        }
        public void Destroy() {
            global::Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(finalize(ref this));
        }
        public void CopyFrom(ref DDS_ShortSeq other) {
            global::Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(copy(ref this, other));
        }
        public void EnsureLength(int length) {
            global::Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }
        public IntPtr GetReference(int index) {
            return global::Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(get_reference(in this, index));
        }
    }
}
