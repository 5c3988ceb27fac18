using System;
using System.Runtime.InteropServices;
using static Renlarex.Core.Utils;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated {
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_DoubleSeq : INativeSequence<DDS_DoubleSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_DoubleSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_maximum(in DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_DoubleSeq self, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_DoubleSeq self, Int32 new_max);

        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_length(in DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_DoubleSeq self, Int32 new_length);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_DoubleSeq self, Int32 length, Int32 max);

        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_DoubleSeq self, Int32 i);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_DoubleSeq self, IntPtr buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_DoubleSeq self, IntPtr buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_DoubleSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_DoubleSeq self, in DDS_DoubleSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DoubleSeq self, in DDS_DoubleSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Double get(in DDS_DoubleSeq self, Int32 i);

        [DllImport("nddsc", EntryPoint = "DDS_DoubleSeq_unloan_and_finalize_w_memory_manager", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_DoubleSeq self);
    
        #region Wrappers
        public int Length => get_length(in this);

        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_DoubleSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
        #endregion
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_BooleanSeq : INativeSequence<DDS_BooleanSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_BooleanSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_maximum(in DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_BooleanSeq self, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_BooleanSeq self, Int32 new_max);

        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_length(in DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_BooleanSeq self, Int32 new_length);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_BooleanSeq self, Int32 length, Int32 max);

        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_BooleanSeq self, Int32 i);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_BooleanSeq self, ref DDS_Boolean buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_BooleanSeq self, ref DDS_Boolean buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_BooleanSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_BooleanSeq self, in DDS_BooleanSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_BooleanSeq self, in DDS_BooleanSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean get(in DDS_BooleanSeq self, Int32 i);

        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_unloan_and_finalize_w_memory_manager", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_BooleanSeq self);
    
        [DllImport("nddsc", EntryPoint = "DDS_BooleanSeq_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_BooleanSeq left, in DDS_BooleanSeq right);
    
        #region Wrappers
        public int Length => get_length(in this);

        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_BooleanSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
        #endregion
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_CharSeq : INativeSequence<DDS_CharSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_CharSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_maximum(in DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_CharSeq self, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_CharSeq self, Int32 new_max);

        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 get_length(in DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_CharSeq self, Int32 new_length);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_CharSeq self, Int32 length, Int32 max);

        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_CharSeq self, Int32 i);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_CharSeq self, IntPtr buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_CharSeq self, IntPtr buffer, Int32 new_length, Int32 new_max);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_CharSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_CharSeq self, in DDS_CharSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_CharSeq self, in DDS_CharSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Char get(in DDS_CharSeq self, Int32 i);

        [DllImport("nddsc", EntryPoint = "DDS_CharSeq_unloan_and_finalize_w_memory_manager", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_CharSeq self);
    
        #region Wrappers
        public int Length => get_length(in this);

        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_CharSeq other)
        {
            ReturnCode.CheckResult(copy(ref this, other));
        }

        public void EnsureLength(int length)
        {
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            return ReturnCode.CheckResult(get_reference(in this, index));
        }
        #endregion
    }


} // namespace Renlarex.Dds.NativeInterface.Generated
