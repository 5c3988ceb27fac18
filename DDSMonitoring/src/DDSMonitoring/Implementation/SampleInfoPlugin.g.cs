namespace DDSMonitoring.Implementation
{
    public struct SampleInfoUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<SampleInfo>
    {
        private uint sample_state;
        private uint view_state;
        private uint instance_state;
        private Time_tUnmanaged source_timestamp; 
        private RENLAREXInstanceHandleUnmanaged instance_handle; 
        private RENLAREXInstanceHandleUnmanaged publication_handle; 
        private int disposed_generation_count;
        private int no_writers_generation_count;
        private int sample_rank;
        private int generation_rank;
        private int absolute_generation_rank;
        private byte valid_data;
        private Time_tUnmanaged reception_timestamp; 
        private SequenceNumber_tUnmanaged publication_sequence_number; 
        private SequenceNumber_tUnmanaged reception_sequence_number; 
        private GUID_tUnmanaged publication_virtual_guid; 
        private SequenceNumber_tUnmanaged publication_virtual_sequence_number; 
        private GUID_tUnmanaged original_publication_virtual_guid; 
        private SequenceNumber_tUnmanaged original_publication_virtual_sequence_number; 

        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            source_timestamp.Destroy(optionalsOnly);
            instance_handle.Destroy(optionalsOnly);
            publication_handle.Destroy(optionalsOnly);
            reception_timestamp.Destroy(optionalsOnly);
            publication_sequence_number.Destroy(optionalsOnly);
            reception_sequence_number.Destroy(optionalsOnly);
            publication_virtual_guid.Destroy(optionalsOnly);
            publication_virtual_sequence_number.Destroy(optionalsOnly);
            original_publication_virtual_guid.Destroy(optionalsOnly);
            original_publication_virtual_sequence_number.Destroy(optionalsOnly);
        }

        public void FromNative(global::DDSMonitoring.SampleInfo sample, bool keysOnly=false)
        {
            sample.sample_state = this.sample_state;
            sample.view_state = this.view_state;
            sample.instance_state = this.instance_state;
            source_timestamp.FromNative(sample.source_timestamp, false);
            instance_handle.FromNative(sample.instance_handle, false);
            publication_handle.FromNative(sample.publication_handle, false);
            sample.disposed_generation_count = this.disposed_generation_count;
            sample.no_writers_generation_count = this.no_writers_generation_count;
            sample.sample_rank = this.sample_rank;
            sample.generation_rank = this.generation_rank;
            sample.absolute_generation_rank = this.absolute_generation_rank;
            sample.valid_data = System.Convert.ToBoolean(this.valid_data);
            reception_timestamp.FromNative(sample.reception_timestamp, false);
            publication_sequence_number.FromNative(sample.publication_sequence_number, false);
            reception_sequence_number.FromNative(sample.reception_sequence_number, false);
            publication_virtual_guid.FromNative(sample.publication_virtual_guid, false);
            publication_virtual_sequence_number.FromNative(sample.publication_virtual_sequence_number, false);
            original_publication_virtual_guid.FromNative(sample.original_publication_virtual_guid, false);
            original_publication_virtual_sequence_number.FromNative(sample.original_publication_virtual_sequence_number, false);
        }

        public void Initialize(bool allocatePointers=true, bool allocateMemory=true)
        {
            this.sample_state = default(uint);
            this.view_state = default(uint);
            this.instance_state = default(uint);
            source_timestamp.Initialize(allocatePointers, allocateMemory);
            instance_handle.Initialize(allocatePointers, allocateMemory);
            publication_handle.Initialize(allocatePointers, allocateMemory);
            this.disposed_generation_count = default(int);
            this.no_writers_generation_count = default(int);
            this.sample_rank = default(int);
            this.generation_rank = default(int);
            this.absolute_generation_rank = default(int);
            this.valid_data = default(byte);
            reception_timestamp.Initialize(allocatePointers, allocateMemory);
            publication_sequence_number.Initialize(allocatePointers, allocateMemory);
            reception_sequence_number.Initialize(allocatePointers, allocateMemory);
            publication_virtual_guid.Initialize(allocatePointers, allocateMemory);
            publication_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
            original_publication_virtual_guid.Initialize(allocatePointers, allocateMemory);
            original_publication_virtual_sequence_number.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(global::DDSMonitoring.SampleInfo sample, bool keysOnly=false)
        {
            this.sample_state = (uint)sample.sample_state;
            this.view_state = (uint)sample.view_state;
            this.instance_state = (uint)sample.instance_state;
            source_timestamp.ToNative(sample.source_timestamp, false);
            instance_handle.ToNative(sample.instance_handle, false);
            publication_handle.ToNative(sample.publication_handle, false);
            this.disposed_generation_count = sample.disposed_generation_count;
            this.no_writers_generation_count = sample.no_writers_generation_count;
            this.sample_rank = sample.sample_rank;
            this.generation_rank = sample.generation_rank;
            this.absolute_generation_rank = sample.absolute_generation_rank;
            this.valid_data = System.Convert.ToByte(sample.valid_data);
            reception_timestamp.ToNative(sample.reception_timestamp, false);
            publication_sequence_number.ToNative(sample.publication_sequence_number, false);
            reception_sequence_number.ToNative(sample.reception_sequence_number, false);
            publication_virtual_guid.ToNative(sample.publication_virtual_guid, false);
            publication_virtual_sequence_number.ToNative(sample.publication_virtual_sequence_number, false);
            original_publication_virtual_guid.ToNative(sample.original_publication_virtual_guid, false);
            original_publication_virtual_sequence_number.ToNative(sample.original_publication_virtual_sequence_number, false);
        }

    }
    internal class SampleInfoPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DDSMonitoring.SampleInfo, SampleInfoUnmanaged>
    {
        internal SampleInfoPlugin() : base("global::DDSMonitoring.SampleInfo", false, CreateDynamicType(false)) { }

        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic=true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[] {
                new Renlarex.Types.Dynamic.StructMember("sample_state", global::DDSMonitoring.SampleStateKindSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("view_state", global::DDSMonitoring.ViewStateKindSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("instance_state", global::DDSMonitoring.InstanceStateKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("source_timestamp", global::DDSMonitoring.Time_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("instance_handle", global::DDSMonitoring.InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("publication_handle", global::DDSMonitoring.InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("disposed_generation_count", factory.GetPrimitiveType<System.Int32>(), 6, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("no_writers_generation_count", factory.GetPrimitiveType<System.Int32>(), 7, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("sample_rank", factory.GetPrimitiveType<System.Int32>(), 8, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("generation_rank", factory.GetPrimitiveType<System.Int32>(), 9, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("absolute_generation_rank", factory.GetPrimitiveType<System.Int32>(), 10, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("valid_data", factory.GetPrimitiveType<System.Boolean>(), 11, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("reception_timestamp", global::DDSMonitoring.Time_tSupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("publication_sequence_number", global::DDSMonitoring.SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 13, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("reception_sequence_number", global::DDSMonitoring.SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 14, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("publication_virtual_guid", global::DDSMonitoring.GUID_tSupport.Instance.GetDynamicTypeInternal(isPublic), 15, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("publication_virtual_sequence_number", global::DDSMonitoring.SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 16, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("original_publication_virtual_guid", global::DDSMonitoring.GUID_tSupport.Instance.GetDynamicTypeInternal(isPublic), 17, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("original_publication_virtual_sequence_number", global::DDSMonitoring.SequenceNumber_tSupport.Instance.GetDynamicTypeInternal(isPublic), 18, false, false, false), 
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.SampleInfoUnmanaged>(factory.BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DDSMonitoring::SampleInfo")
                .AddMembers(members));
        }

    }
}
