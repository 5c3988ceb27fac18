using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct DDS_PublisherSeq : INativeSequence<DDS_PublisherSeq>
    {

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(
                ref DDS_PublisherSeq self,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(
                ref DDS_PublisherSeq self,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(
                ref DDS_PublisherSeq self,
                int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(
                ref DDS_PublisherSeq self,
                int length,
                int max);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(
                in DDS_PublisherSeq self,
                int i);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(
                ref DDS_PublisherSeq self,
                ref IntPtr buffer,
                int new_length,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(
                ref DDS_PublisherSeq self,
                ref IntPtr buffer,
                int new_length,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(
                in DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(
                in DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_PublisherSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(
                ref DDS_PublisherSeq self,
                in DDS_PublisherSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
                ref DDS_PublisherSeq self,
                in DDS_PublisherSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_PublisherSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get(in DDS_PublisherSeq self, int i);

        public int Length => get_length(in this);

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

        public void Initialize() =>
                ReturnCode.CheckResult(initialize(out this));
        
        public void Destroy() =>
                ReturnCode.CheckResult(finalize(ref this));
        
        public void CopyFrom(ref DDS_PublisherSeq other) =>
                ReturnCode.CheckResult(copy(ref this, in other));
        
        public void EnsureLength(int length) =>
                ReturnCode.CheckResult(ensure_length(ref this, length, length));
        
        public IntPtr GetReference(int index) =>
                ReturnCode.CheckResult(get_reference(in this, index));
        
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct DDS_QueryCondition
    {

        [DllImport("nddsc", EntryPoint = "DDS_QueryCondition_get_query_expression", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_query_expression(
                DDS_QueryCondition self);

        [DllImport("nddsc", EntryPoint = "DDS_QueryCondition_get_query_parameters", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_query_parameters(
                DDS_QueryCondition self,
                ref DDS_StringSeq query_parameters);

        [DllImport("nddsc", EntryPoint = "DDS_QueryCondition_set_query_parameters", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_query_parameters(
                DDS_QueryCondition self,
                in DDS_StringSeq query_parameters);

        [DllImport("nddsc", EntryPoint = "DDS_QueryCondition_get_query_parameters_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_query_parameters_length(
                DDS_QueryCondition self);

        internal IntPtr Ptr { get; set; }

        public static implicit operator IntPtr(
                DDS_QueryCondition handle) =>
                handle.Ptr;
        
        public static implicit operator DDS_QueryCondition(
                IntPtr ptr) =>
                new DDS_QueryCondition
                {
                    Ptr = ptr
                };
        
        internal void CheckResult() =>
                Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(Ptr);
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct DDS_IndexCondition
    {
        internal IntPtr Ptr { get; set; }

        public static implicit operator IntPtr(
                DDS_IndexCondition handle) =>
                handle.Ptr;
        
        public static implicit operator DDS_IndexCondition(
                IntPtr ptr) =>
                new DDS_IndexCondition
                {
                    Ptr = ptr
                };
        
        internal void CheckResult() =>
                Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(Ptr);
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct DDS_DataReaderSeq : INativeSequence<DDS_DataReaderSeq>
    {

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(
                ref DDS_DataReaderSeq self,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(
                ref DDS_DataReaderSeq self,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(
                ref DDS_DataReaderSeq self,
                int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(
                ref DDS_DataReaderSeq self,
                int length,
                int max);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(
                in DDS_DataReaderSeq self,
                int i);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(
                ref DDS_DataReaderSeq self,
                ref IntPtr buffer,
                int new_length,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(
                ref DDS_DataReaderSeq self,
                ref IntPtr buffer,
                int new_length,
                int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(
                in DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(
                in DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_DataReaderSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(
                ref DDS_DataReaderSeq self,
                in DDS_DataReaderSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
                ref DDS_DataReaderSeq self,
                in DDS_DataReaderSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_DataReaderSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get(in DDS_DataReaderSeq self, int i);

        public int Length => get_length(in this);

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

        public void Initialize() =>
                ReturnCode.CheckResult(initialize(out this));
        
        public void Destroy() =>
                ReturnCode.CheckResult(finalize(ref this));
        
        public void CopyFrom(ref DDS_DataReaderSeq other) =>
                ReturnCode.CheckResult(copy(ref this, in other));
        
        public void EnsureLength(int length) =>
                ReturnCode.CheckResult(ensure_length(ref this, length, length));
        
        public IntPtr GetReference(int index) =>
                ReturnCode.CheckResult(get_reference(in this, index));
        
    }
}
