using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
   [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
   internal struct DDS_StringSeq : INativeSequence<DDS_StringSeq>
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
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean initialize(out DDS_StringSeq self);
      public int Length
      {
         get => get_length(this);
      }
      public void Initialize()
      {
         ReturnCode.CheckResult(initialize(out this));
      }
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern int get_maximum(in DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_maximum(ref DDS_StringSeq self, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_absolute_maximum(ref DDS_StringSeq self, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern int get_length(in DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean set_length(ref DDS_StringSeq self, int new_length);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean ensure_length(ref DDS_StringSeq self, int length, int max);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_reference(in DDS_StringSeq self, int i);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean loan_contiguous(ref DDS_StringSeq self, IntPtr buffer, int new_length, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean loan_discontiguous(ref DDS_StringSeq self, IntPtr buffer, int new_length, int new_max);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean unloan(ref DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_contiguous_buffer(in DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get_discontiguous_buffer(in DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean has_ownership(in DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean finalize(ref DDS_StringSeq self);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean copy_no_alloc(ref DDS_StringSeq self, in DDS_StringSeq src);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_copy", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr copy(ref DDS_StringSeq self, in DDS_StringSeq src);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_get", CallingConvention = CallingConvention.Cdecl)]
      internal static extern IntPtr get(in DDS_StringSeq self, int i);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_unloan_and_finalize_w_memory_manager", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_StringSeq self);
      public void Destroy()
      {
         ReturnCode.CheckResult(finalize(ref this));
      }
      public void CopyFrom(ref DDS_StringSeq other)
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
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_from_delimited_string", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_ReturnCode_t from_delimited_string(ref DDS_StringSeq self, IntPtr src, char delim);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_from_string_array", CallingConvention = CallingConvention.Cdecl)]
      internal static extern RENLAREXBool from_string_array(ref DDS_StringSeq self, IntPtr strings, int size);
      [DllImport("nddsc", EntryPoint = "DDS_StringSeq_equals", CallingConvention = CallingConvention.Cdecl)]
      internal static extern DDS_Boolean equals(in DDS_StringSeq self, in DDS_StringSeq other);
   }
}
