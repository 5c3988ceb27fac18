/*
 * Mirrors the header of a native sequence of domain participant handles as a struct, and binds the
 * nddsc C functions that size, read, copy, loan and finalize it. Each import takes the struct by
 * ref or in, so native code works on the caller's own storage rather than on a copy. The instance
 * methods give the usual lifetime: Initialize fills the struct, then EnsureLength, GetReference
 * and CopyFrom use it, and Destroy finalizes it. Each of these methods hands the native result to
 * ReturnCode.CheckResult.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    // DomainParticipantSeq.cs
    [global::System.CodeDom.Compiler.GeneratedCode(@"connextdds", @"7.3.0.8")]
    internal struct DDS_DomainParticipantSeq : INativeSequence<DDS_DomainParticipantSeq>
    {
        /// <summary>
        /// C# structs default to sequential layout, so these fields sit in declaration order. The
        /// native functions reach them at fixed offsets through the ref and in parameters, so
        /// adding, removing or reordering a field shifts every offset after it.
        /// </summary>
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        /// <summary>
        /// _maximum and _length are unsigned here while get_maximum and get_length return int, and
        /// Length queries get_length rather than reading _length.
        /// </summary>
        internal uint _maximum;
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        /// <summary>
        /// Through the out parameter the native call writes the whole struct, so whatever the
        /// fields held before is replaced.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_initialize")]
        internal static extern DDS_Boolean initialize(out DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get_maximum")]
        internal static extern int get_maximum(in DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_set_maximum")]
        internal static extern DDS_Boolean set_maximum(ref DDS_DomainParticipantSeq self, int new_max);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_set_absolute_maximum")]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_DomainParticipantSeq self, int new_max);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get_length")]
        internal static extern int get_length(in DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_set_length")]
        internal static extern DDS_Boolean set_length(ref DDS_DomainParticipantSeq self, int new_length);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_ensure_length")]
        internal static extern DDS_Boolean ensure_length(ref DDS_DomainParticipantSeq self, int length, int max);

        /// <summary>
        /// get_reference yields the address of slot i, while get yields the element itself. Both
        /// are IntPtr here because each element marshals as a pointer-sized handle.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get_reference")]
        internal static extern IntPtr get_reference(in DDS_DomainParticipantSeq self, int i);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_loan_contiguous")]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_DomainParticipantSeq self, ref IntPtr buffer, int new_length, int new_max);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_loan_discontiguous")]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_DomainParticipantSeq self, ref IntPtr buffer, int new_length, int new_max);
        
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_unloan")]
        internal static extern DDS_Boolean unloan(ref DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get_contiguous_buffer")]
        internal static extern IntPtr get_contiguous_buffer(in DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get_discontiguous_buffer")]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_has_ownership")]
        internal static extern DDS_Boolean has_ownership(in DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_finalize")]
        internal static extern DDS_Boolean finalize(ref DDS_DomainParticipantSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_copy_no_alloc")]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_DomainParticipantSeq self, in DDS_DomainParticipantSeq src);

        /// <summary>
        /// Unlike copy_no_alloc, which returns DDS_Boolean, copy returns a pointer.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_copy")]
        internal static extern IntPtr copy(ref DDS_DomainParticipantSeq self, in DDS_DomainParticipantSeq src);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_DomainParticipantSeq_get")]
        internal static extern IntPtr get(in DDS_DomainParticipantSeq self, int i);

        /// <summary>
        /// Asks native code on every read; in passes this as a readonly reference, so the struct is
        /// not copied for the call.
        /// </summary>
        public int Length => get_length(in this);

        #region Methods generated by extensions

        public void Initialize()
        {
            // In a struct method this refers to the caller's storage, so out this lets initialize
            // fill the caller's variable directly; calling Initialize on a copied value would
            // initialize only that copy.
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            // The fields hold pointers, so a by-value copy of this struct points at the same
            // native buffers, and finalizing through one leaves the other's fields as they were.
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_DomainParticipantSeq other)
        {
            // Because copy returns a pointer, its result goes through the IntPtr form of
            // ReturnCode.CheckResult, as in GetReference. other arrives by ref but is passed on
            // only as in.
            ReturnCode.CheckResult(copy(ref this, in other));
        }

        public void EnsureLength(int length)
        {
            // One value serves as both length and maximum, so EnsureLength(5) calls
            // ensure_length(ref this, 5, 5).
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            // The index goes to native code unchanged, and the caller receives the pointer that
            // CheckResult returns. That pointer addresses storage inside this sequence rather than
            // a copied element.
            return ReturnCode.CheckResult(get_reference(in this, index));
        }

        #endregion
    }
}
