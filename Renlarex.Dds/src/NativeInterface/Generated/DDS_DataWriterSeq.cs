/*
 * Mirrors a native sequence of data-writer entries as a struct and exposes the native nddsc
 * sequence functions through P/Invoke, each receiving the struct itself by out, ref or in. The
 * public members wrap a few of those externs. Initialize and Destroy pass the struct to the native
 * initializer and finalizer. Length, CopyFrom, EnsureLength and GetReference forward to the
 * length, copy, sizing and element-access functions, and each wrapper except Length hands the
 * native result to ReturnCode.CheckResult.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    /// <summary>
    /// Fields keep the order and types the native functions expect, since the whole struct crosses
    /// each call with C#'s default sequential layout. Reordering, adding or retyping a field
    /// changes the layout the native code reads and writes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_DataWriterSeq : INativeSequence<DDS_DataWriterSeq> {
        // fields
        internal global::System.IntPtr _contiguous_buffer;
        internal global::System.IntPtr _discontiguous_buffer;
        internal global::System.IntPtr _read_token1;
        internal global::System.IntPtr _read_token2;
        /// <summary>
        /// Maximum and length are stored unsigned here, while the externs take and return them as
        /// int.
        /// </summary>
        internal uint _maximum;
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
        /// <summary>
        /// Every entry point uses the C calling convention and is bound against the nddsc library
        /// when first called.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in  DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_DataWriterSeq self, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_DataWriterSeq self, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in  DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_DataWriterSeq self, int new_length);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_DataWriterSeq self, int length, int max);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in  DDS_DataWriterSeq self, int i);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_DataWriterSeq self, ref IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_DataWriterSeq self, ref IntPtr buffer, int new_length, int new_max);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in  DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in  DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in  DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_DataWriterSeq self);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_DataWriterSeq self, in  DDS_DataWriterSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DataWriterSeq self, in  DDS_DataWriterSeq src);
        [DllImport("nddsc", EntryPoint = "DDS_DataWriterSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get(in  DDS_DataWriterSeq self, int i);

        // properties
        public int Length {
            get {
                // Reads the length through the native accessor rather than the _length field,
                // returned as a signed int.
                return get_length(this);
            }
        }

        // methods
        public void Initialize()
        {
            // Because the struct is passed by out, all current fields are overwritten rather than
            // finalized. Destroy is the wrapper that hands them to the native finalizer.
            ReturnCode.CheckResult(initialize(out this));
        }
        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }
        public void CopyFrom(ref DDS_DataWriterSeq other)
        {
            // Uses copy rather than copy_no_alloc, so CheckResult receives a pointer rather than a
            // flag; other is passed by in.
            ReturnCode.CheckResult(copy(ref this, other));
        }
        public void EnsureLength(int length)
        {
            // The same value becomes both length and maximum. For example, EnsureLength(5) calls
            // ensure_length(self, 5, 5), asking for length 5 within a maximum of 5.
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }
        public IntPtr GetReference(int index)
        {
            // The index goes to the native function unchanged, and the returned pointer refers to
            // element index inside the sequence's storage.
            return ReturnCode.CheckResult(get_reference(this, index));
        }
    }
}
