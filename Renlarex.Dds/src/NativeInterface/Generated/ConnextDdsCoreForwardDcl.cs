using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 169 // Unused fields

namespace Renlarex.Dds.NativeInterface.Generated
{
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_EncapsulationIdSeq : INativeSequence<DDS_EncapsulationIdSeq>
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

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_EncapsulationIdSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_EncapsulationIdSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_EncapsulationIdSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_EncapsulationIdSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_EncapsulationIdSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(
                    ref DDS_EncapsulationIdSeq self,
                    IntPtr buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(
                    ref DDS_EncapsulationIdSeq self,
                    IntPtr buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_EncapsulationIdSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_EncapsulationIdSeq self, in DDS_EncapsulationIdSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_EncapsulationIdSeq self, in DDS_EncapsulationIdSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_EncapsulationIdSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ushort get(in DDS_EncapsulationIdSeq self, int i);

        // ---------------------------------------------------------------------

        public int Length
        {
            get { return get_length(this); }
        }

        // ---------------------------------------------------------------------
        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        // ---------------------------------------------------------------------
        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }
        // ---------------------------------------------------------------------
        public void CopyFrom(ref DDS_EncapsulationIdSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        // ---------------------------------------------------------------------

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        // ---------------------------------------------------------------------
        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(this, index));
        }

    }
	
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportEncapsulationSettingsSeq : INativeSequence<DDS_TransportEncapsulationSettingsSeq>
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

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_TransportEncapsulationSettingsSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_TransportEncapsulationSettingsSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_TransportEncapsulationSettingsSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_TransportEncapsulationSettingsSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_TransportEncapsulationSettingsSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(
                    ref DDS_TransportEncapsulationSettingsSeq self,
                    ref DDS_TransportEncapsulationSettings_t buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(
                    ref DDS_TransportEncapsulationSettingsSeq self,
                    ref DDS_TransportEncapsulationSettings_t buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_TransportEncapsulationSettingsSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_TransportEncapsulationSettingsSeq self, in DDS_TransportEncapsulationSettingsSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_TransportEncapsulationSettingsSeq self, in DDS_TransportEncapsulationSettingsSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettingsSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_TransportEncapsulationSettings_t get(in DDS_TransportEncapsulationSettingsSeq self, int i);

        // ---------------------------------------------------------------------

        public int Length
        {
            get { return get_length(this); }
        }

        // ---------------------------------------------------------------------
        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        // ---------------------------------------------------------------------
        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }
        // ---------------------------------------------------------------------
        public void CopyFrom(ref DDS_TransportEncapsulationSettingsSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        // ---------------------------------------------------------------------

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        // ---------------------------------------------------------------------
        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(this, index));
        }

    }
	
    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_PropertySeq : INativeSequence<DDS_PropertySeq>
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

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_PropertySeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_PropertySeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_PropertySeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_PropertySeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_PropertySeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(
                    ref DDS_PropertySeq self,
                    ref DDS_Property_t buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(
                    ref DDS_PropertySeq self,
                    ref DDS_Property_t buffer,
                    int new_length,
                    int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_PropertySeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_PropertySeq self, in DDS_PropertySeq src);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_PropertySeq self, in DDS_PropertySeq src);

        [DllImport("nddsc", EntryPoint = "DDS_PropertySeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Property_t get(in DDS_PropertySeq self, int i);

        // ---------------------------------------------------------------------

        public int Length
        {
            get { return get_length(this); }
        }

        // ---------------------------------------------------------------------
        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        // ---------------------------------------------------------------------
        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }
        // ---------------------------------------------------------------------
        public void CopyFrom(ref DDS_PropertySeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        // ---------------------------------------------------------------------

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        // ---------------------------------------------------------------------
        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(this, index));
        }

    }
}
