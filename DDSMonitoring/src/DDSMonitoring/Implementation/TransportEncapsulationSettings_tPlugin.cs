using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// native TopicType of <c> TransportEncapsulationSettings_t </c>
    /// </summary>
    #pragma warning disable 1591
    public struct TransportEncapsulationSettings_tUnmanaged :
        INativeTopicType<TransportEncapsulationSettings_t>
    {
        // Code generated for TransportEncapsulationSettings_t struct
        private NativeStringSeq transports;
        /// <summary>
        /// Encapsulation IDs are stored as a native sequence of ushort; this element type must
        /// match the ushort used in FromNative, Initialize and ToNative.
        /// </summary>
        private NativeSeq encapsulations;

        #pragma warning restore 1591

        /// <summary>
        /// Destroy the native type
        /// </summary>
        /// <param name="optionalsOnly">
        /// if true, deallocate only optional members, nothing otherwise
        /// </param>
        public void Destroy(bool optionalsOnly)
        {
            // There are no optional members, so an optionals-only destroy frees nothing.
            if(optionalsOnly)
            {
                // Exiting early here keeps the sequences from being freed while the caller still
                // owns them.
                return;
            }
            // Code generated for TransportEncapsulationSettings_t struct
            transports.Destroy();
            // The two sequences are freed separately; the string sequence also frees its element
            // strings.
            encapsulations.Destroy(optionalsOnly);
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
        public void FromNative(TransportEncapsulationSettings_t sample, bool keysOnly = false)
        {
            // Code generated for TransportEncapsulationSettings_t struct
            transports.FromNative(sample.transports);
            // The element type ushort must agree with how the sequence was initialised, or the
            // elements would be read with the wrong size.
            encapsulations.FromNative<ushort>(sample.encapsulations);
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
            // Code generated for TransportEncapsulationSettings_t struct
            transports.Initialize(
                128,
                128,
                128,
                allocateMemory);
            // The limits of 128 strings of up to 128 characters, and of 8 encapsulations, must
            // match the bounds declared in CreateDynamicType; allocateMemory decides whether the
            // buffers are reserved in advance.
            encapsulations.Initialize<ushort>(
                8,
                8,
                allocateMemory);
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
        public void ToNative(TransportEncapsulationSettings_t sample, bool keysOnly = false)
        {
            // Code generated for TransportEncapsulationSettings_t struct
            transports.ToNative(sample.transports, 128);
            // ToNative for transports passes 128 as the string bound, which is the same limit used
            // by Initialize.
            encapsulations.ToNative<ushort>(sample.encapsulations);
        }
    }

    /// <summary>
    /// Binds TransportEncapsulationSettings_t, a pairing of transport names with encapsulation IDs,
    /// to its native form.
    /// </summary>
    internal class TransportEncapsulationSettings_tPlugin :
        InterpretedTypePlugin<
            TransportEncapsulationSettings_t,
            TransportEncapsulationSettings_tUnmanaged>
    {
        /// <summary>
        /// Uses the internal form of the dynamic type, as the other plugins here do.
        /// </summary>
        internal TransportEncapsulationSettings_tPlugin() :
            base(
                "global::DDSMonitoring.TransportEncapsulationSettings_t",
                false,
                CreateDynamicType(false))
        {
            // Code generated for QoS TopicType <TransportEncapsulationSettings_t>
        }
        /// <summary>
        /// The sequence and string bounds declared here (128 names of at most 128 characters, and 8
        /// IDs) are the contract that Initialize and ToNative depend on.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member IDs 0 and 1 follow the field order of the unmanaged struct.
            StructMember[] structMembers = new StructMember[2]{
                  new StructMember(
                      "transports",
                      tsFactory.CreateSequenceWithAccessInfo(
                          typeFactory,
                          typeFactory.CreateString(128),
                          128),
                      0,
                      false,
                      false,
                      false),
                  new StructMember(
                      "encapsulations",
                      tsFactory.CreateSequenceWithAccessInfo(
                          typeFactory,
                          EncapsulationId_tSupport.Instance.GetDynamicTypeInternal(
                              isPublic),
                          8),
                      1,
                      false,
                      false,
                      false)};
            // FINAL, unlike the other structs here, so no member can be added without breaking
            // compatibility.
            return tsFactory.CreateTypeWithAccessInfo<
                TransportEncapsulationSettings_tUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.FINAL)
                        .WithName("DDSMonitoring::TransportEncapsulationSettings_t")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
