namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.Runtime.InteropServices;
    using System.CodeDom.Compiler;
    using Helpers;

[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
[GeneratedCode("connextdds", "7.3.0.8")]
internal struct DDS_UnsignedLongLongSeq : INativeSequence<DDS_UnsignedLongLongSeq>
{
    //----------------------------------------------------------
    // Fields
    //----------------------------------------------------------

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

    //----------------------------------------------------------
    // Public Properties
    //----------------------------------------------------------

    public int Length { get { return get_length(in this); } }

    //----------------------------------------------------------
    // Public Accessors
    //----------------------------------------------------------

    public void Initialize()
    {
        ReturnCode.CheckResult(initialize(out this));
    }

    public void Destroy()
    {
        ReturnCode.CheckResult(finalize(ref this));
    }

    public void CopyFrom(ref DDS_UnsignedLongLongSeq other)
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

    //----------------------------------------------------------
    // Native Methods
    //----------------------------------------------------------

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_initialize",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean initialize(
        out DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get_maximum",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern int get_maximum(
        in DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_set_maximum",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean set_maximum(
        ref DDS_UnsignedLongLongSeq self, 
        int new_max);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_set_absolute_maximum",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean set_absolute_maximum(
        ref DDS_UnsignedLongLongSeq self, 
        int new_max);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get_length",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern int get_length(
        in DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_set_length",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean set_length(
        ref DDS_UnsignedLongLongSeq self, 
        int new_length);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_ensure_length",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean ensure_length(
        ref DDS_UnsignedLongLongSeq self, 
        int length, 
        int max);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get_reference",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr get_reference(
        in DDS_UnsignedLongLongSeq self, 
        int i);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_loan_contiguous",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean loan_contiguous(
        ref DDS_UnsignedLongLongSeq self, 
        IntPtr buffer, 
        int new_length, 
        int new_max);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_loan_discontiguous",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean loan_discontiguous(
        ref DDS_UnsignedLongLongSeq self, 
        IntPtr buffer, 
        int new_length, 
        int new_max);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_unloan",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean unloan(
        ref DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get_contiguous_buffer",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr get_contiguous_buffer(
        in DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get_discontiguous_buffer",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr get_discontiguous_buffer(
        in DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_has_ownership",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean has_ownership(
        in DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_finalize",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean finalize(
        ref DDS_UnsignedLongLongSeq self);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_copy_no_alloc",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean copy_no_alloc(
        ref DDS_UnsignedLongLongSeq self,
        in DDS_UnsignedLongLongSeq src);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_copy",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr copy(
        ref DDS_UnsignedLongLongSeq self,
        in DDS_UnsignedLongLongSeq src);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_get",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern ulong get(
        in DDS_UnsignedLongLongSeq self,
        int i);

    [DllImportAttribute("nddsc", 
        EntryPoint="DDS_UnsignedLongLongSeq_unloan_and_finalize_w_memory_manager",
        CallingConvention=CallingConvention.Cdecl)]
    internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(
        ref DDS_UnsignedLongLongSeq self);

}

}
