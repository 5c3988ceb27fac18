using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated {
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_LongSeq : INativeSequence<DDS_LongSeq> {
        internal System.IntPtr _contiguous_buffer;
        internal System.IntPtr _discontiguous_buffer;
        internal System.IntPtr _read_token1;
        internal System.IntPtr _read_token2;
        internal System.UInt32 _maximum;
        internal System.UInt32 _length;
        internal System.Int32 _sequence_init;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal System.UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
        public int Length { get { return get_length(in this); } }
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_initialize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean initialize(out DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get_maximum")]
        internal static extern System.Int32 get_maximum(in DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_set_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_maximum(ref DDS_LongSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_set_absolute_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_absolute_maximum(ref DDS_LongSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get_length")]
        internal static extern System.Int32 get_length(in DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_set_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_length(ref DDS_LongSeq self, System.Int32 new_length);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_ensure_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ensure_length(ref DDS_LongSeq self, System.Int32 length, System.Int32 max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get_reference")]
        internal static extern System.IntPtr get_reference(in DDS_LongSeq self, System.Int32 i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_loan_contiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_contiguous(ref DDS_LongSeq self, System.IntPtr buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_loan_discontiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_discontiguous(ref DDS_LongSeq self, System.IntPtr buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_unloan")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan(ref DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get_contiguous_buffer")]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get_discontiguous_buffer")]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_has_ownership")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean has_ownership(in DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_finalize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean finalize(ref DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_copy_no_alloc")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean copy_no_alloc(ref DDS_LongSeq self, in DDS_LongSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_copy")]
        internal static extern System.IntPtr copy(ref DDS_LongSeq self, in DDS_LongSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_get")]
        internal static extern System.Int32 get(in DDS_LongSeq self, System.Int32 i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_unloan_and_finalize_w_memory_manager")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_LongSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_LongSeq_equals")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_LongSeq left, in DDS_LongSeq right);
        public void Initialize() { ReturnCode.CheckResult(initialize(out this)); }
        public void Destroy() { ReturnCode.CheckResult(finalize(ref this)); }
        public void CopyFrom(ref DDS_LongSeq other) { ReturnCode.CheckResult(copy(ref this, in other)); }
        public void EnsureLength(int length) { ReturnCode.CheckResult(ensure_length(ref this, length, length)); }
        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TagSeq : INativeSequence<DDS_TagSeq> {
        internal System.IntPtr _contiguous_buffer;
        internal System.IntPtr _discontiguous_buffer;
        internal System.IntPtr _read_token1;
        internal System.IntPtr _read_token2;
        internal System.UInt32 _maximum;
        internal System.UInt32 _length;
        internal System.Int32 _sequence_init;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal System.UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
        public int Length { get { return get_length(in this); } }
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_initialize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean initialize(out DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get_maximum")]
        internal static extern System.Int32 get_maximum(in DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_set_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_maximum(ref DDS_TagSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_set_absolute_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_absolute_maximum(ref DDS_TagSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get_length")]
        internal static extern System.Int32 get_length(in DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_set_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_length(ref DDS_TagSeq self, System.Int32 new_length);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_ensure_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ensure_length(ref DDS_TagSeq self, System.Int32 length, System.Int32 max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get_reference")]
        internal static extern System.IntPtr get_reference(in DDS_TagSeq self, System.Int32 i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_loan_contiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_contiguous(ref DDS_TagSeq self, ref DDS_Tag buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_loan_discontiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_discontiguous(ref DDS_TagSeq self, ref DDS_Tag buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_unloan")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan(ref DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get_contiguous_buffer")]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get_discontiguous_buffer")]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_has_ownership")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean has_ownership(in DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_finalize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean finalize(ref DDS_TagSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_copy_no_alloc")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean copy_no_alloc(ref DDS_TagSeq self, in DDS_TagSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_copy")]
        internal static extern System.IntPtr copy(ref DDS_TagSeq self, in DDS_TagSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TagSeq_get")]
        internal static extern DDS_Tag get(in DDS_TagSeq self, System.Int32 i);
        public void Initialize() { ReturnCode.CheckResult(initialize(out this)); }
        public void Destroy() { ReturnCode.CheckResult(finalize(ref this)); }
        public void CopyFrom(ref DDS_TagSeq other) { ReturnCode.CheckResult(copy(ref this, in other)); }
        public void EnsureLength(int length) { ReturnCode.CheckResult(ensure_length(ref this, length, length)); }
        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportUnicastSettingsSeq : INativeSequence<DDS_TransportUnicastSettingsSeq> {
        internal System.IntPtr _contiguous_buffer;
        internal System.IntPtr _discontiguous_buffer;
        internal System.IntPtr _read_token1;
        internal System.IntPtr _read_token2;
        internal System.UInt32 _maximum;
        internal System.UInt32 _length;
        internal System.Int32 _sequence_init;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal System.UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
        public int Length { get { return get_length(in this); } }
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_initialize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean initialize(out DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get_maximum")]
        internal static extern System.Int32 get_maximum(in DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_set_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_maximum(ref DDS_TransportUnicastSettingsSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_set_absolute_maximum")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_absolute_maximum(ref DDS_TransportUnicastSettingsSeq self, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get_length")]
        internal static extern System.Int32 get_length(in DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_set_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_length(ref DDS_TransportUnicastSettingsSeq self, System.Int32 new_length);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_ensure_length")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ensure_length(ref DDS_TransportUnicastSettingsSeq self, System.Int32 length, System.Int32 max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get_reference")]
        internal static extern System.IntPtr get_reference(in DDS_TransportUnicastSettingsSeq self, System.Int32 i);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_loan_contiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_contiguous(ref DDS_TransportUnicastSettingsSeq self, ref DDS_TransportUnicastSettings_t buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_loan_discontiguous")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_discontiguous(ref DDS_TransportUnicastSettingsSeq self, ref DDS_TransportUnicastSettings_t buffer, System.Int32 new_length, System.Int32 new_max);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_unloan")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan(ref DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get_contiguous_buffer")]
        internal static extern System.IntPtr get_contiguous_buffer(in DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get_discontiguous_buffer")]
        internal static extern System.IntPtr get_discontiguous_buffer(in DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_has_ownership")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean has_ownership(in DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_finalize")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean finalize(ref DDS_TransportUnicastSettingsSeq self);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_copy_no_alloc")]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean copy_no_alloc(ref DDS_TransportUnicastSettingsSeq self, in DDS_TransportUnicastSettingsSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_copy")]
        internal static extern System.IntPtr copy(ref DDS_TransportUnicastSettingsSeq self, in DDS_TransportUnicastSettingsSeq src);
        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = "DDS_TransportUnicastSettingsSeq_get")]
        internal static extern DDS_TransportUnicastSettings_t get(in DDS_TransportUnicastSettingsSeq self, System.Int32 i);
        public void Initialize() { ReturnCode.CheckResult(initialize(out this)); }
        public void Destroy() { ReturnCode.CheckResult(finalize(ref this)); }
        public void CopyFrom(ref DDS_TransportUnicastSettingsSeq other) { ReturnCode.CheckResult(copy(ref this, in other)); }
        public void EnsureLength(int length) { ReturnCode.CheckResult(ensure_length(ref this, length, length)); }
        public System.IntPtr GetReference(int index) {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
    }
}
