/*
 * Describes the header of a native sequence of uint values as a struct whose fields match the
 * native layout, and binds the nddsc functions that manage it. Each element can be read as a uint
 * through get, or addressed in place through get_reference and GetReference. The loan functions
 * take a raw buffer address, and one extra import unloans and finalizes in a single call. The
 * instance methods wrap initialize, finalize, copy, ensure_length and get_reference for the usual
 * lifetime, and each hands the native result to ReturnCode.CheckResult.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    // UnsignedLongSeq.cs
    [global::System.CodeDom.Compiler.GeneratedCode(@"connextdds", @"7.3.0.8")]
    internal struct DDS_UnsignedLongSeq : INativeSequence<DDS_UnsignedLongSeq>
    {
        /// <summary>
        /// These fields follow declaration order under the default sequential layout, and native
        /// code reads them at fixed offsets through ref and in, so their order and types must stay
        /// as they are.
        /// </summary>
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal uint _maximum;
        /// <summary>
        /// _length is unsigned while get_length returns int, and Length asks native code rather
        /// than reading this field.
        /// </summary>
        internal uint _length;
        internal int _sequence_init;
        internal DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal uint _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;
    
        /// <summary>
        /// initialize writes the entire struct through out, so any prior field values are lost.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_initialize")]
        internal static extern DDS_Boolean initialize(out DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get_maximum")]
        internal static extern int get_maximum(in DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_set_maximum")]
        internal static extern DDS_Boolean set_maximum(ref DDS_UnsignedLongSeq self, int new_max);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_set_absolute_maximum")]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_UnsignedLongSeq self, int new_max);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get_length")]
        internal static extern int get_length(in DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_set_length")]
        internal static extern DDS_Boolean set_length(ref DDS_UnsignedLongSeq self, int new_length);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_ensure_length")]
        internal static extern DDS_Boolean ensure_length(ref DDS_UnsignedLongSeq self, int length, int max);
    
        /// <summary>
        /// Returns the address of slot i, so a write through it changes the stored value, unlike
        /// the uint that get returns.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get_reference")]
        internal static extern IntPtr get_reference(in DDS_UnsignedLongSeq self, int i);
    
        /// <summary>
        /// buffer is a plain IntPtr, so the caller supplies the address itself. A ref argument
        /// would be pinned only for the duration of the call.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_loan_contiguous")]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_UnsignedLongSeq self, IntPtr buffer, int new_length, int new_max);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_loan_discontiguous")]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_UnsignedLongSeq self, IntPtr buffer, int new_length, int new_max);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_unloan")]
        internal static extern DDS_Boolean unloan(ref DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get_contiguous_buffer")]
        internal static extern IntPtr get_contiguous_buffer(in DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get_discontiguous_buffer")]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_has_ownership")]
        internal static extern DDS_Boolean has_ownership(in DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_finalize")]
        internal static extern DDS_Boolean finalize(ref DDS_UnsignedLongSeq self);
    
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_copy_no_alloc")]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_UnsignedLongSeq self, in DDS_UnsignedLongSeq src);
    
        /// <summary>
        /// copy returns a pointer, where copy_no_alloc returns DDS_Boolean.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_copy")]
        internal static extern IntPtr copy(ref DDS_UnsignedLongSeq self, in DDS_UnsignedLongSeq src);
    
        /// <summary>
        /// The element comes back as a uint value, so changing the result does not affect the
        /// sequence.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_get")]
        internal static extern uint get(in DDS_UnsignedLongSeq self, int i);
    
        /// <summary>
        /// Performs unloan and finalize in one native call on the struct by ref, whereas Destroy
        /// calls only finalize.
        /// </summary>
        [DllImport(@"nddsc", CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DDS_UnsignedLongSeq_unloan_and_finalize_w_memory_manager")]
        internal static extern DDS_Boolean unloan_and_finalize_w_memory_manager(ref DDS_UnsignedLongSeq self);

        /// <summary>
        /// Reads the length from native code each time, passing this as a readonly reference.
        /// </summary>
        public int Length => get_length(in this);

        #region Methods generated by extensions

        public void Initialize()
        {
            // Within a struct method this is the caller's storage, so initialize fills the
            // caller's variable; applied to a copied value it would fill only the copy.
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            // A by-value copy of this struct holds the same buffer pointers, so finalizing through
            // one copy leaves the other's fields unchanged.
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_UnsignedLongSeq other)
        {
            // copy yields a pointer, so its result goes through the IntPtr form of
            // ReturnCode.CheckResult, the same form GetReference uses.
            ReturnCode.CheckResult(copy(ref this, in other));
        }

        public void EnsureLength(int length)
        {
            // length is passed as both the length and the maximum, for example EnsureLength(8)
            // becomes ensure_length(ref this, 8, 8).
            ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public IntPtr GetReference(int index)
        {
            // The index reaches native code unchanged, and the pointer returned by CheckResult
            // addresses a uint slot inside this sequence.
            return ReturnCode.CheckResult(get_reference(in this, index));
        }

        #endregion
    }
}
