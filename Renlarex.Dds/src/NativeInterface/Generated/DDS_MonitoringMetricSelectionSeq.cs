/*
 * Lays out the native header of a sequence of DDS_MonitoringMetricSelection values as a struct and
 * binds the nddsc functions that size, read, compare, copy, loan and finalize it. Elements are
 * stored inline: get returns a DDS_MonitoringMetricSelection by value, and both loan functions
 * take a reference to such an element as their buffer argument. Callers go through the instance
 * methods: Initialize fills the struct, EnsureLength and GetReference size it and address its
 * slots, CopyFrom duplicates another sequence, and Destroy finalizes it. Each method passes the
 * native result to ReturnCode.CheckResult.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    // MonitoringMetricSelectionSeq.cs
    [global::System.CodeDom.Compiler.GeneratedCode(@"connextdds", @"7.3.0.8")]
    internal struct DDS_MonitoringMetricSelectionSeq : INativeSequence<DDS_MonitoringMetricSelectionSeq>
    {
        /// <summary>
        /// Field order and types form the native layout that every import reads through ref or in,
        /// since C# structs default to sequential layout; changing them moves the offsets native
        /// code expects.
        /// </summary>
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal uint _maximum;
        /// <summary>
        /// _length is uint while get_length returns int; Length calls into native code instead of
        /// reading this field.
        /// </summary>
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        /// <summary>
        /// The out parameter lets initialize overwrite every field, so earlier contents of the
        /// struct do not survive the call.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_initialize")]
        internal static extern DDS_Boolean initialize(out DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get_maximum")]
        internal static extern int get_maximum(in DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_set_maximum")]
        internal static extern DDS_Boolean set_maximum(ref DDS_MonitoringMetricSelectionSeq self, int new_max);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_set_absolute_maximum")]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_MonitoringMetricSelectionSeq self, int new_max);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get_length")]
        internal static extern int get_length(in DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_set_length")]
        internal static extern DDS_Boolean set_length(ref DDS_MonitoringMetricSelectionSeq self, int new_length);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_ensure_length")]
        internal static extern DDS_Boolean ensure_length(ref DDS_MonitoringMetricSelectionSeq self, int length, int max);

        /// <summary>
        /// This returns the address of slot i inside the sequence, whereas get returns a copy of
        /// the element there.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get_reference")]
        internal static extern IntPtr get_reference(in DDS_MonitoringMetricSelectionSeq self, int i);

        /// <summary>
        /// ref makes native code receive the address of the given element rather than a copy of its
        /// value.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_loan_contiguous")]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_MonitoringMetricSelectionSeq self, ref DDS_MonitoringMetricSelection buffer, int new_length, int new_max);
        
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_loan_discontiguous")]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_MonitoringMetricSelectionSeq self, ref DDS_MonitoringMetricSelection buffer, int new_length, int new_max);
        
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_unloan")]
        internal static extern DDS_Boolean unloan(ref DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get_contiguous_buffer")]
        internal static extern IntPtr get_contiguous_buffer(in DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get_discontiguous_buffer")]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_has_ownership")]
        internal static extern DDS_Boolean has_ownership(in DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_finalize")]
        internal static extern DDS_Boolean finalize(ref DDS_MonitoringMetricSelectionSeq self);

        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_copy_no_alloc")]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_MonitoringMetricSelectionSeq self, in DDS_MonitoringMetricSelectionSeq src);

        /// <summary>
        /// copy returns a pointer, while copy_no_alloc returns DDS_Boolean.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_copy")]
        internal static extern IntPtr copy(ref DDS_MonitoringMetricSelectionSeq self, in DDS_MonitoringMetricSelectionSeq src);

        /// <summary>
        /// The element comes back as a struct value, so changing the result leaves the stored
        /// element untouched; use GetReference to address the element in place.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_get")]
        internal static extern DDS_MonitoringMetricSelection get(in DDS_MonitoringMetricSelectionSeq self, int i);

        /// <summary>
        /// Both sequences are passed as readonly references, so neither struct is copied for the
        /// comparison.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_MonitoringMetricSelectionSeq_equals")]
        internal static extern DDS_Boolean equals(in DDS_MonitoringMetricSelectionSeq left, in DDS_MonitoringMetricSelectionSeq right);

        /// <summary>
        /// Each read queries get_length with this as a readonly reference.
        /// </summary>
        public int Length => get_length(in this);

        #region Methods generated by extensions

        public void Initialize()
        {
            // this in a struct method is the caller's storage, so out this writes straight into
            // it; on a copied value only that copy would be initialized.
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            // finalize works on this storage by ref; a by-value copy holds the same buffer
            // pointers, and finalizing one leaves the other's fields unchanged.
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_MonitoringMetricSelectionSeq other)
        {
            // Since copy returns a pointer, the IntPtr form of ReturnCode.CheckResult handles its
            // result, as in GetReference.
            ReturnCode.CheckResult(copy(ref this, in other));
        }

        public void EnsureLength(int length)
        {
            // The requested length doubles as the maximum; for example, EnsureLength(3) passes 3
            // and 3 to ensure_length.
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            // The caller receives the pointer that CheckResult returns, which addresses a slot
            // inside this sequence and not a copy of the element.
            return ReturnCode.CheckResult(get_reference(in this, index));
        }

        #endregion
    }
}
