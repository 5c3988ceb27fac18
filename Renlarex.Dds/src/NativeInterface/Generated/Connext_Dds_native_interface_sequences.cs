using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface;


namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_QosPolicyCountSeq : Helpers.INativeSequence<DDS_QosPolicyCountSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean initialize(out DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_maximum(ref DDS_QosPolicyCountSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_absolute_maximum(ref DDS_QosPolicyCountSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_length(ref DDS_QosPolicyCountSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean ensure_length(ref DDS_QosPolicyCountSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_QosPolicyCountSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_contiguous(ref DDS_QosPolicyCountSeq self, ref DDS_QosPolicyCount buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_discontiguous(ref DDS_QosPolicyCountSeq self, ref DDS_QosPolicyCount buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean unloan(ref DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean has_ownership(in DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean finalize(ref DDS_QosPolicyCountSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean copy_no_alloc(ref DDS_QosPolicyCountSeq self, in DDS_QosPolicyCountSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_QosPolicyCountSeq self, in DDS_QosPolicyCountSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_QosPolicyCount get(in DDS_QosPolicyCountSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_QosPolicyCountSeq_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean equals(in DDS_QosPolicyCountSeq left, in DDS_QosPolicyCountSeq right);

        public int Length => get_length(this);

        /// <summary>
        /// Method <c>DDS_QosPolicyCountSeq.Initialize()</c> initializes this instance.
        /// </summary>
        /// <remarks>
        /// WARNING: After calling <c>Initialize()</c>, a message's sequence
        /// represents a valid, empty sequence.
        /// It is possible to directly re-use a message instance that has been
        /// used previously, without using <c>Initialize()</c> again.
        /// New elements may be added by using any method that allocates
        /// additional memory. If the message instance sequence had
        /// allocated buffers from a previous use, it will reuse those
        /// buffers.
        /// If you prefer, you may also use <c>Initialize()</c> to start
        /// again from the beginning.
        /// </remarks>
        public void Initialize()
        {
            Helpers.ReturnCode.CheckResult(initialize(out this));
        }

        /// <summary>
        /// Method <c>DDS_QosPolicyCountSeq.Destroy()</c> finalize the sequence.
        /// </summary>
        /// <remarks>
        /// This is the reverse of <c>Initialize</c>. It releases all resources and
        /// renders the object unusable until <c>Initialize</c> is called again.
        /// </remarks>
        public void Destroy()
        {
            Helpers.ReturnCode.CheckResult(finalize(ref this));
        }

        /// <summary>
        /// Method <c>DDS_QosPolicyCountSeq.CopyFrom(ref DDS_QosPolicyCountSeq other)</c>
        /// deep copies another sequence into this sequence.
        /// </summary>
        public void CopyFrom(ref DDS_QosPolicyCountSeq other)
        {
            Helpers.ReturnCode.CheckResult(copy(ref this, other));
        }

        /// <summary>
        /// Method <c>DDS_QosPolicyCountSeq.EnsureLength(int length)</c> ensures the sequence has exactly the given
        /// length.
        /// </summary>
        /// <remarks>
        /// If the sequence is empty or its current length is smaller than the given length,
        /// this method will allocate enough space in the sequence for the given <c>length</c>.
        /// </remarks>
        public void EnsureLength(int length)
        {
            Helpers.ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        /// <summary>
        /// Method <c>DDS_QosPolicyCountSeq.GetReference(int index)</c> dereference a value at the given index.
        /// </summary>
        public IntPtr GetReference(int index)
        {
            return Helpers.ReturnCode.CheckResult(get_reference(this, index));
        }
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_LocatorFilterSeq : Helpers.INativeSequence<DDS_LocatorFilterSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean initialize(out DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_maximum(ref DDS_LocatorFilterSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_absolute_maximum(ref DDS_LocatorFilterSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_length(ref DDS_LocatorFilterSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean ensure_length(ref DDS_LocatorFilterSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_LocatorFilterSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_contiguous(ref DDS_LocatorFilterSeq self, ref DDS_LocatorFilter_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_discontiguous(ref DDS_LocatorFilterSeq self, ref DDS_LocatorFilter_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean unloan(ref DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean has_ownership(in DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean finalize(ref DDS_LocatorFilterSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean copy_no_alloc(ref DDS_LocatorFilterSeq self, in DDS_LocatorFilterSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_LocatorFilterSeq self, in DDS_LocatorFilterSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_LocatorFilterSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_LocatorFilter_t get(in DDS_LocatorFilterSeq self, int i);


        public int Length => get_length(this);

        /// <summary>
        /// Method <c>DDS_LocatorFilterSeq.Initialize()</c> initializes this instance.
        /// </summary>
        /// <remarks>
        /// WARNING: After calling <c>Initialize()</c>, a message's sequence
        /// represents a valid, empty sequence.
        /// It is possible to directly re-use a message instance that has been
        /// used previously, without using <c>Initialize()</c> again.
        /// New elements may be added by using any method that allocates
        /// additional memory. If the message instance sequence had
        /// allocated buffers from a previous use, it will reuse those
        /// buffers.
        /// If you prefer, you may also use <c>Initialize()</c> to start
        /// again from the beginning.
        /// </remarks>
        public void Initialize()
        {
            Helpers.ReturnCode.CheckResult(initialize(out this));
        }

        /// <summary>
        /// Method <c>DDS_LocatorFilterSeq.Destroy()</c> finalize the sequence.
        /// </summary>
        /// <remarks>
        /// This is the reverse of <c>Initialize</c>. It releases all resources and
        /// renders the object unusable until <c>Initialize</c> is called again.
        /// </remarks>
        public void Destroy()
        {
            Helpers.ReturnCode.CheckResult(finalize(ref this));
        }

        /// <summary>
        /// Method <c>DDS_LocatorFilterSeq.CopyFrom(ref DDS_LocatorFilterSeq other)</c>
        /// deep copies another sequence into this sequence.
        /// </summary>
        public void CopyFrom(ref DDS_LocatorFilterSeq other)
        {
            Helpers.ReturnCode.CheckResult(copy(ref this, other));
        }

        /// <summary>
        /// Method <c>DDS_LocatorFilterSeq.EnsureLength(int length)</c> ensures the sequence has exactly the given
        /// length.
        /// </summary>
        /// <remarks>
        /// If the sequence is empty or its current length is smaller than the given length,
        /// this method will allocate enough space in the sequence for the given <c>length</c>.
        /// </remarks>
        public void EnsureLength(int length)
        {
            Helpers.ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        /// <summary>
        /// Method <c>DDS_LocatorFilterSeq.GetReference(int index)</c> dereference a value at the given index.
        /// </summary>
        public IntPtr GetReference(int index)
        {
            return Helpers.ReturnCode.CheckResult(get_reference(this, index));
        }
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportMulticastMappingSeq : Helpers.INativeSequence<DDS_TransportMulticastMappingSeq>
    {
        internal IntPtr _contiguous_buffer;
        internal IntPtr _discontiguous_buffer;
        internal IntPtr _read_token1;
        internal IntPtr _read_token2;
        internal UInt32 _maximum;
        internal UInt32 _length;
        internal Int32 _sequence_init;
        internal Helpers.DDS_Boolean _owned;
        internal DDS_SeqElementTypeAllocationParams_t _elementAllocParams;
        internal UInt32 _absolute_maximum;
        internal DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean initialize(out DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_maximum(ref DDS_TransportMulticastMappingSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_absolute_maximum(ref DDS_TransportMulticastMappingSeq self, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean set_length(ref DDS_TransportMulticastMappingSeq self, int new_length);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean ensure_length(ref DDS_TransportMulticastMappingSeq self, int length, int max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_TransportMulticastMappingSeq self, int i);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_contiguous(ref DDS_TransportMulticastMappingSeq self, ref DDS_TransportMulticastMapping_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean loan_discontiguous(ref DDS_TransportMulticastMappingSeq self, ref DDS_TransportMulticastMapping_t buffer, int new_length, int new_max);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean unloan(ref DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean has_ownership(in DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean finalize(ref DDS_TransportMulticastMappingSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Helpers.DDS_Boolean copy_no_alloc(ref DDS_TransportMulticastMappingSeq self, in DDS_TransportMulticastMappingSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_TransportMulticastMappingSeq self, in DDS_TransportMulticastMappingSeq src);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_TransportMulticastMapping_t get(in DDS_TransportMulticastMappingSeq self, int i);

        public int Length => get_length(this);

        /// <summary>
        /// Method <c>DDS_TransportMulticastMappingSeq.Initialize()</c> initializes this instance.
        /// </summary>
        /// <remarks>
        /// WARNING: After calling <c>Initialize()</c>, a message's sequence
        /// represents a valid, empty sequence.
        /// It is possible to directly re-use a message instance that has been
        /// used previously, without using <c>Initialize()</c> again.
        /// New elements may be added by using any method that allocates
        /// additional memory. If the message instance sequence had
        /// allocated buffers from a previous use, it will reuse those
        /// buffers.
        /// If you prefer, you may also use <c>Initialize()</c> to start
        /// again from the beginning.
        /// </remarks>
        public void Initialize()
        {
            Helpers.ReturnCode.CheckResult(initialize(out this));
        }

        /// <summary>
        /// Method <c>DDS_TransportMulticastMappingSeq.Destroy()</c> finalize the sequence.
        /// </summary>
        /// <remarks>
        /// This is the reverse of <c>Initialize</c>. It releases all resources and
        /// renders the object unusable until <c>Initialize</c> is called again.
        /// </remarks>
        public void Destroy()
        {
            Helpers.ReturnCode.CheckResult(finalize(ref this));
        }

        /// <summary>
        /// Method <c>DDS_TransportMulticastMappingSeq.CopyFrom(ref DDS_TransportMulticastMappingSeq other)</c>
        /// deep copies another sequence into this sequence.
        /// </summary>
        public void CopyFrom(ref DDS_TransportMulticastMappingSeq other)
        {
            Helpers.ReturnCode.CheckResult(copy(ref this, other));
        }

        /// <summary>
        /// Method <c>DDS_TransportMulticastMappingSeq.EnsureLength(int length)</c> ensures the sequence has exactly the given
        /// length.
        /// </summary>
        /// <remarks>
        /// If the sequence is empty or its current length is smaller than the given length,
        /// this method will allocate enough space in the sequence for the given <c>length</c>.
        /// </remarks>
        public void EnsureLength(int length)
        {
            Helpers.ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        /// <summary>
        /// Method <c>DDS_TransportMulticastMappingSeq.GetReference(int index)</c> dereference a value at the given index.
        /// </summary>
        public IntPtr GetReference(int index)
        {
            return Helpers.ReturnCode.CheckResult(get_reference(this, index));
        }
    }
}
