using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
   [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
   internal struct DDS_OctetSeq : INativeSequence<DDS_OctetSeq>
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
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean initialize(out DDS_OctetSeq self);
      public int Length
      {
         get => get_length(this);
      }
      public void Initialize()
      {
         ReturnCode.CheckResult(initialize(out this));
      }
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern int get_maximum(in DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_maximum(ref DDS_OctetSeq self, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_absolute_maximum(ref DDS_OctetSeq self, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern int get_length(in DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_length(ref DDS_OctetSeq self, int new_length);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean ensure_length(ref DDS_OctetSeq self, int length, int max);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_reference(in DDS_OctetSeq self, int i);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean loan_contiguous(ref DDS_OctetSeq self, IntPtr buffer, int new_length, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean loan_discontiguous(ref DDS_OctetSeq self, IntPtr buffer, int new_length, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean unloan(ref DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_contiguous_buffer(in DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_discontiguous_buffer(in DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean has_ownership(in DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean finalize(ref DDS_OctetSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean copy_no_alloc(ref DDS_OctetSeq self, in DDS_OctetSeq src);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_copy", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr copy(ref DDS_OctetSeq self, in DDS_OctetSeq src);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_get", CallingConvention = CallingConvention.Cdecl)]
      internal static extern byte get(in DDS_OctetSeq self, int i);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_unloan_and_finalize_w_memory_manager", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_OctetSeq self);
      public void Destroy()
      {
         ReturnCode.CheckResult(finalize(ref this));
      }
      public void CopyFrom(ref DDS_OctetSeq other)
      {
         ReturnCode.CheckResult(copy(ref this, in other));
      }
      public void EnsureLength(int length)
      {
         ReturnCode.CheckResult(ensure_length(ref this, length, length));
      }
      public IntPtr GetReference(int index)
      {
         return ReturnCode.CheckResult(get_reference(in this, index));
      }
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_equals", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean equals(in DDS_OctetSeq left, in DDS_OctetSeq right);
      [DllImport("nddsc", EntryPoint = "DDS_OctetSeq_print", CallingConvention = CallingConvention.Cdecl)]
      internal static extern void print(in DDS_OctetSeq self);
   }
}
