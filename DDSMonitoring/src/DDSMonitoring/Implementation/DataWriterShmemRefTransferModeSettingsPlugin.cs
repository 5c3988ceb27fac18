using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// native TopicType of <c> DataWriterShmemRefTransferModeSettings </c>
    /// </summary>
    #pragma warning disable 1591
    public struct DataWriterShmemRefTransferModeSettingsUnmanaged :
        INativeTopicType<DataWriterShmemRefTransferModeSettings>
    {
        // Code generated for DataWriterShmemRefTransferModeSettings struct
        private byte enable_data_consistency_check;
        /// <summary>
        /// Booleans are held as single bytes in the native layout, so the struct matches a C layout
        /// with one-byte bool fields rather than the four-byte managed bool.
        /// </summary>
        private byte initialize_data;

        #pragma warning restore 1591

        /// <summary>
        /// Destroy the native type
        /// </summary>
        /// <param name="optionalsOnly">
        /// if true, deallocate only optional members, nothing otherwise
        /// </param>
        public void Destroy(bool optionalsOnly)
        {
            // Code generated for DataWriterShmemRefTransferModeSettings struct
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
        public void FromNative(DataWriterShmemRefTransferModeSettings sample, bool keysOnly = false)
        {
            // Convert.ToBoolean treats any nonzero byte as true, so a native value of 2 still
            // reads back as true.
            sample.enable_data_consistency_check = System.Convert.ToBoolean(enable_data_consistency_check);
            // Both fields are copied whatever keysOnly says, since this type has no key members.
            sample.initialize_data = System.Convert.ToBoolean(initialize_data);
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
            // Code generated for DataWriterShmemRefTransferModeSettings nested struct
            enable_data_consistency_check = 0;
            // Zero is the native false; the type holds no pointers, so both allocation flags are
            // ignored.
            initialize_data = 0;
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
        public void ToNative(DataWriterShmemRefTransferModeSettings sample, bool keysOnly = false)
        {
            // Convert.ToByte maps true to 1 and false to 0, which gives the canonical native
            // encoding.
            enable_data_consistency_check = System.Convert.ToByte(sample.enable_data_consistency_check);
            initialize_data = System.Convert.ToByte(sample.initialize_data);
        }
    }

    /// <summary>
    /// Binds DataWriterShmemRefTransferModeSettings to its two-byte native form for the monitoring
    /// feed.
    /// </summary>
    internal class DataWriterShmemRefTransferModeSettingsPlugin :
        InterpretedTypePlugin<
            DataWriterShmemRefTransferModeSettings,
            DataWriterShmemRefTransferModeSettingsUnmanaged>
    {
        /// <summary>
        /// Registered with the internal, non-public form of the dynamic type.
        /// </summary>
        internal DataWriterShmemRefTransferModeSettingsPlugin() :
            base(
                "global::DDSMonitoring.DataWriterShmemRefTransferModeSettings",
                false,
                CreateDynamicType(false))
        {
            // Code generated for QoS TopicType <DataWriterShmemRefTransferModeSettings>
        }
        /// <summary>
        /// Two boolean members with IDs 0 and 1; the order must match the field order of the
        /// unmanaged struct.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] structMembers = new StructMember[2]{
                  new StructMember(
                      "enable_data_consistency_check",
                      typeFactory.GetPrimitiveType<bool>(),
                      0,
                      false,
                      false,
                      false),
                  new StructMember(
                      "initialize_data",
                      typeFactory.GetPrimitiveType<bool>(),
                      1,
                      false,
                      false,
                      false)};
            // APPENDABLE, so new settings may be added only after initialize_data.
            return tsFactory.CreateTypeWithAccessInfo<
                DataWriterShmemRefTransferModeSettingsUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
                        .WithName("DDSMonitoring::DataWriterShmemRefTransferModeSettings")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
