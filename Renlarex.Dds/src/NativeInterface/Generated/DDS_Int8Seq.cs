namespace Renlarex.Dds.NativeInterface.Generated
{

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 0)]
    internal unsafe struct DDS_Int8Seq : Renlarex.Dds.NativeInterface.Helpers.INativeSequence<DDS_Int8Seq>
    {
        internal global::System.IntPtr _contiguous_buffer;

        internal global::System.IntPtr _discontiguous_buffer;

        internal global::System.IntPtr _read_token1;

        internal global::System.IntPtr _read_token2;

        internal uint _maximum;

        internal uint _length;

        internal int _sequence_init;

        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean _owned;

        internal Renlarex.Dds.NativeInterface.Generated.DDS_SeqElementTypeAllocationParams_t _elementAllocParams;

        internal uint _absolute_maximum;

        internal Renlarex.Dds.NativeInterface.Generated.DDS_SeqElementTypeDeallocationParams_t _elementDeallocParams;

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_initialize", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean initialize(out Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get_maximum", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_maximum(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_set_maximum", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_maximum(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int new_max);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_set_absolute_maximum", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_absolute_maximum(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int new_max);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get_length", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int get_length(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_set_length", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean set_length(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int new_length);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_ensure_length", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ensure_length(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int length, int max);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get_reference", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern global::System.IntPtr get_reference(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int i);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_loan_contiguous", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_contiguous(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, global::System.IntPtr buffer, int new_length, int new_max);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_loan_discontiguous", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean loan_discontiguous(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, global::System.IntPtr buffer, int new_length, int new_max);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_unloan", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get_contiguous_buffer", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern global::System.IntPtr get_contiguous_buffer(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get_discontiguous_buffer", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern global::System.IntPtr get_discontiguous_buffer(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_has_ownership", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean has_ownership(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_finalize", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean finalize(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_copy_no_alloc", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean copy_no_alloc(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq src);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_copy", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern global::System.IntPtr copy(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq src);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_get", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern sbyte get(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self, int i);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_unloan_and_finalize_w_memory_manager", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean unloan_and_finalize_w_memory_manager(ref Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_equals", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq left, in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq right);

        [global::System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "DDS_Int8Seq_print", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void print(in Renlarex.Dds.NativeInterface.Generated.DDS_Int8Seq self);

        public int Length
        {
            get
            {
                return get_length(in this);
            }
        }

        public void Initialize()
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_Int8Seq other)
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(copy(ref this, in other));
        }

        public void EnsureLength(int length)
        {
            Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(ensure_length(ref this, length, length));
        }

        public global::System.IntPtr GetReference(int index)
        {
            return Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(get_reference(in this, index));
        }

    } // struct

} // namespace Renlarex.Dds.NativeInterface.Generated
