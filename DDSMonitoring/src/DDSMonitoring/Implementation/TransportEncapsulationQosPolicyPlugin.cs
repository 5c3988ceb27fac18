using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// native TopicType of <c> TransportEncapsulationQosPolicy </c>
    /// </summary>
    #pragma warning disable 1591
    public struct TransportEncapsulationQosPolicyUnmanaged :
        INativeTopicType<TransportEncapsulationQosPolicy>
    {
        // Code generated for TransportEncapsulationQosPolicy nested struct
        private NativeSeq value;

        #pragma warning restore 1591

        /// <summary>
        /// Destroy the native type
        /// </summary>
        /// <param name="optionalsOnly">
        /// if true, deallocate only optional members, nothing otherwise
        /// </param>
        public void Destroy(bool optionalsOnly)
        {
            // An optionals-only destroy has nothing to free, because the sequence is not optional.
            if(optionalsOnly)
            {
                // Returning here keeps the element settings alive for the caller.
                return;
            }
            // Code generated for TransportEncapsulationQosPolicy nested struct
            value.Destroy<
                TransportEncapsulationSettings_t, TransportEncapsulationSettings_tUnmanaged>(optionalsOnly);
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
        public void FromNative(TransportEncapsulationQosPolicy sample, bool keysOnly = false)
        {
            // Code generated for TransportEncapsulationQosPolicy nested struct
            value.FromNative<
                TransportEncapsulationSettings_t, TransportEncapsulationSettings_tUnmanaged>(sample.value, false);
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
            // Code generated for TransportEncapsulationQosPolicy nested struct
            value.Initialize<
                TransportEncapsulationSettings_t, TransportEncapsulationSettings_tUnmanaged>(
                    4,
                    4,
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
        public void ToNative(TransportEncapsulationQosPolicy sample, bool keysOnly = false)
        {
            // Code generated for TransportEncapsulationQosPolicy nested struct
            value.ToNative<
                TransportEncapsulationSettings_t, TransportEncapsulationSettings_tUnmanaged>(sample.value, false);
        }
    }

    /// <summary>
    /// Binds TransportEncapsulationQosPolicy, a bounded list of transport and encapsulation
    /// settings, to its native form.
    /// </summary>
    internal class TransportEncapsulationQosPolicyPlugin :
        InterpretedTypePlugin<
            TransportEncapsulationQosPolicy,
            TransportEncapsulationQosPolicyUnmanaged>
    {
        /// <summary>
        /// Registered through the internal type factory.
        /// </summary>
        internal TransportEncapsulationQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.TransportEncapsulationQosPolicy",
                false,
                CreateDynamicType(false))
        {
            // Code generated for QoS TopicType <TransportEncapsulationQosPolicy>
        }
        /// <summary>
        /// The bound of 4 elements declared here must match the 4 used in Initialize.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The elements are struct values described by the support type of the settings, so
            // each element carries both of its own sequences.
            StructMember[] structMembers = new StructMember[1]{
                  new StructMember(
                      "value",
                      tsFactory.CreateSequenceWithAccessInfo(
                          typeFactory,
                          TransportEncapsulationSettings_tSupport.Instance.GetDynamicTypeInternal(
                              isPublic),
                          4),
                      0,
                      false,
                      false,
                      false)};
            // APPENDABLE, so fields may be added only after value.
            return tsFactory.CreateTypeWithAccessInfo<
                TransportEncapsulationQosPolicyUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
                        .WithName("DDSMonitoring::TransportEncapsulationQosPolicy")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
