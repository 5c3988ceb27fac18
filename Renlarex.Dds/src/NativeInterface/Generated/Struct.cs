namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_StatusCondition
    {
        [DllImport("nddsc", EntryPoint = "DDS_StatusCondition_get_enabled_statuses", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_enabled_statuses(DDS_StatusCondition self);
        
        [DllImport("nddsc", EntryPoint = "DDS_StatusCondition_set_enabled_statuses", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_enabled_statuses(DDS_StatusCondition self, uint mask);
        
        [DllImport("nddsc", EntryPoint = "DDS_StatusCondition_get_entity", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_entity(DDS_StatusCondition self);
        
        internal IntPtr Ptr { get; set; }
        
        public static implicit operator IntPtr(DDS_StatusCondition handle)
        {
            return handle.Ptr;
        }
        
        public static implicit operator DDS_StatusCondition(IntPtr ptr)
        {
            return new DDS_StatusCondition { Ptr = ptr };
        }

        internal void CheckResult()
        {
            ReturnCode.CheckResult(Ptr);
        }
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_Entity
    {
        [DllImport("nddsc", EntryPoint = "DDS_Entity_enable", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t enable(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_statuscondition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_statuscondition(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_status_changes", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_status_changes(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_instance_handle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_InstanceHandle_t get_instance_handle(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_entity_kind", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_EntityKind_t get_entity_kind(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_lock", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t @lock(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_unlock", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unlock(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_instance_handle_to_participant_instance_handle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void instance_handle_to_participant_instance_handle(in DDS_InstanceHandle_t from, ref DDS_InstanceHandle_t to);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_monitoring_resource_handle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREX_MonitoringResourceHandle get_monitoring_resource_handle(DDS_Entity entity);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_is_enabled", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_enabled(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_is_vendor_specific", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_vendor_specific(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_is_user_created", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_user_created(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_reserved_cxx_dataI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reserved_cxx_dataI(DDS_Entity self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_set_reserved_cxx_dataI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_reserved_cxx_dataI(DDS_Entity self, IntPtr reserved_data);
        
        [DllImport("nddsc", EntryPoint = "DDS_Entity_get_guid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void get_guid(DDS_Entity self, IntPtr guid);
        
        internal IntPtr Ptr { get; set; }
        
        public static implicit operator IntPtr(DDS_Entity handle)
        {
            return handle.Ptr;
        }
        
        public static implicit operator DDS_Entity(IntPtr ptr)
        {
            return new DDS_Entity { Ptr = ptr };
        }

        internal void CheckResult()
        {
            ReturnCode.CheckResult(Ptr);
        }
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_Condition
    {
        [DllImport("nddsc", EntryPoint = "DDS_Condition_get_trigger_value", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean get_trigger_value(DDS_Condition self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Condition_set_handler", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_handler(DDS_Condition self, in DDS_ConditionHandler handler);
        
        [DllImport("nddsc", EntryPoint = "DDS_Condition_get_handler", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ConditionHandler get_handler(DDS_Condition self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Condition_dispatch", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void dispatch(DDS_Condition self);
        
        [DllImport("nddsc", EntryPoint = "DDS_Condition_set_user_objectI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_user_objectI(DDS_Condition self, IntPtr userObject);
        
        [DllImport("nddsc", EntryPoint = "DDS_Condition_get_user_objectI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_user_objectI(DDS_Condition self);
        
        internal IntPtr Ptr { get; set; }

        public static implicit operator IntPtr(DDS_Condition handle)
        {
            return handle.Ptr;
        }
        
        public static implicit operator DDS_Condition(IntPtr ptr)
        {
            return new DDS_Condition { Ptr = ptr };
        }

        internal void CheckResult()
        {
            ReturnCode.CheckResult(Ptr);
        }
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ConditionSeq : INativeSequence<DDS_ConditionSeq>
    {
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean initialize(out DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_maximum(in DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_maximum(ref DDS_ConditionSeq self, int new_max);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_absolute_maximum(ref DDS_ConditionSeq self, int new_max);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int get_length(in DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean set_length(ref DDS_ConditionSeq self, int new_length);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean ensure_length(ref DDS_ConditionSeq self, int length, int max);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_reference(in DDS_ConditionSeq self, int i);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_contiguous(ref DDS_ConditionSeq self, ref IntPtr buffer, int new_length, int new_max);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean loan_discontiguous(ref DDS_ConditionSeq self, ref IntPtr buffer, int new_length, int new_max);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean unloan(ref DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_contiguous_buffer(in DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_discontiguous_buffer(in DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean has_ownership(in DDS_ConditionSeq self);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean finalize(ref DDS_ConditionSeq self);

        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean copy_no_alloc(ref DDS_ConditionSeq self, in DDS_ConditionSeq src);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_ConditionSeq self, in DDS_ConditionSeq src);
        
        [DllImport("nddsc", EntryPoint = "DDS_ConditionSeq_get", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get(in DDS_ConditionSeq self, int i);
        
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

        public int Length => get_length(in this);

        public void Initialize()
        {
            ReturnCode.CheckResult(initialize(out this));
        }

        public void Destroy()
        {
            ReturnCode.CheckResult(finalize(ref this));
        }

        public void CopyFrom(ref DDS_ConditionSeq other)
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
    }
}
