using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// native TopicType of <c> DataWriterTransferModeQosPolicy </c>
    /// </summary>
    #pragma warning disable 1591
    public struct DataWriterTransferModeQosPolicyUnmanaged :
        INativeTopicType<DataWriterTransferModeQosPolicy>
    {
        // Code generated for DataWriterTransferModeQosPolicy nested struct
        private DataWriterShmemRefTransferModeSettingsUnmanaged shmem_ref_settings;

        #pragma warning restore 1591

        /// <summary>
        /// Destroy the native type
        /// </summary>
        /// <param name="optionalsOnly">
        /// if true, deallocate only optional members, nothing otherwise
        /// </param>
        public void Destroy(bool optionalsOnly)
        {
            // The struct has no optional members, so a request to free only optionals has nothing
            // to do.
            if(optionalsOnly)
            {
                // Returning here keeps the nested settings from being destroyed when only
                // optionals were asked for.
                return;
            }
            // Code generated for DataWriterTransferModeQosPolicy nested struct
            shmem_ref_settings.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copy from the native to the cs sample
        /// </summary>
        /// <param name="sample">
        /// Cs sample that we want to copy into
        /// </param>
        /// <param name="keysOnly">
        /// if true, copy only the key only, all the fields otherwise
        /// </param>
        public void FromNative(DataWriterTransferModeQosPolicy sample, bool keysOnly = false)
        {
            // Code generated for DataWriterTransferModeQosPolicy nested struct
            shmem_ref_settings.FromNative(sample.shmem_ref_settings, false);
        }

        /// <summary>
        /// Allocate the pointers and memory in the native type
        /// </summary>
        /// <param name="allocatePointers">
        /// if true, allocate the pointers in the native type, do nothing otherwise
        /// </param>
        /// <param name="allocateMemory">
        /// if true, allocate the memory in the native type, do nothing otherwise
        /// </param>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // The allocation flags are passed straight to the nested settings so that both levels
            // follow the same allocation policy.
            shmem_ref_settings.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Copy from the cs sample to the native
        /// </summary>
        /// <param name="sample">
        /// Sample that we want to copy into native
        /// </param>
        /// <param name="keysOnly">
        /// if true, copy only the keys, all the fields otherwise
        /// </param>
        public void ToNative(DataWriterTransferModeQosPolicy sample, bool keysOnly = false)
        {
            // Code generated for DataWriterTransferModeQosPolicy nested struct
            shmem_ref_settings.ToNative(sample.shmem_ref_settings, false);
        }
    }

    /// <summary>
    /// Binds DataWriterTransferModeQosPolicy, which only wraps the shared-memory reference
    /// settings, to its native form.
    /// </summary>
    internal class DataWriterTransferModeQosPolicyPlugin :
        InterpretedTypePlugin<
            DataWriterTransferModeQosPolicy,
            DataWriterTransferModeQosPolicyUnmanaged>
    {
        /// <summary>
        /// Built from the internal type factory, the same as the other monitoring plugins.
        /// </summary>
        internal DataWriterTransferModeQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.DataWriterTransferModeQosPolicy",
                false,
                CreateDynamicType(false))
        {
            // Code generated for QoS TopicType <DataWriterTransferModeQosPolicy>
        }
        /// <summary>
        /// The nested member type comes from its own support singleton, using the same isPublic
        /// value, so the factories are not mixed.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // A single member with ID 0; any new member must take a higher ID and go after it,
            // because the type is appendable.
            StructMember[] structMembers = new StructMember[1]{
                  new StructMember(
                      "shmem_ref_settings",
                      DataWriterShmemRefTransferModeSettingsSupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      0,
                      false,
                      false,
                      false)};
            // APPENDABLE, matching the nested settings struct.
            return tsFactory.CreateTypeWithAccessInfo<
                DataWriterTransferModeQosPolicyUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
                        .WithName("DDSMonitoring::DataWriterTransferModeQosPolicy")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
