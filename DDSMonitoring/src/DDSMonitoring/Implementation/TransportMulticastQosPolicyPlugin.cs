/*
 * Gives TransportMulticastQosPolicy an unmanaged mirror and a dynamic-type plugin, so the policy's
 * sequence of multicast settings and its kind can move between managed samples and native memory.
 * The unmanaged struct keeps the sequence in a NativeSeq and copies the kind enum directly. Every
 * generic NativeSeq call names both the managed element type and its unmanaged counterpart.
 * ToNative fills this struct from a sample, FromNative writes back into the sample, and Destroy
 * frees the sequence storage. The plugin builds an appendable struct whose value member is a
 * sequence bounded at 4 elements.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    public struct TransportMulticastQosPolicyUnmanaged
        : INativeTopicType<TransportMulticastQosPolicy>
    {
        /// <summary>
        /// Holds TransportMulticastSettings_t elements in native form; each operation on it passes
        /// both the managed and the unmanaged element type.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
        /// <summary>
        /// An enum held by value, so it is copied by plain assignment and needs no release in
        /// Destroy.
        /// </summary>
        private TransportMulticastQosPolicyKind kind;

        public void Destroy(bool optionalsOnly)
        {
            // Only the sequence owns storage to free, and even that is skipped when just optionals
            // are requested.
            if (optionalsOnly)
            {
                return;
            }

            this.value.Destroy<
                TransportMulticastSettings_t,
                TransportMulticastSettings_tUnmanaged>(
                optionalsOnly);
        }

        public void FromNative(
            TransportMulticastQosPolicy sample,
            bool keysOnly = false)
        {
            this.value.FromNative<
                TransportMulticastSettings_t,
                TransportMulticastSettings_tUnmanaged>(
                    sample.value,
                    false);
            // Here the copy runs from this struct into the sample, the opposite direction to the
            // assignment in ToNative.
            sample.kind = this.kind;
        }

        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // Passes 4 for both leading arguments, the same figure used as the sequence bound in
            // CreateDynamicType.
            this.value.Initialize<
                TransportMulticastSettings_t,
                TransportMulticastSettings_tUnmanaged>(
                    4,
                    4,
                    allocateMemory);

            // Kind starts at AUTOMATIC_TRANSPORT_MULTICAST_QOS on every initialization, whatever
            // the allocation flags are.
            this.kind = TransportMulticastQosPolicyKind.AUTOMATIC_TRANSPORT_MULTICAST_QOS;
        }

        public void ToNative(
            TransportMulticastQosPolicy sample,
            bool keysOnly = false)
        {
            this.value.ToNative<
                TransportMulticastSettings_t,
                TransportMulticastSettings_tUnmanaged>(
                    sample.value,
                    false);
            this.kind = sample.kind;
        }
    }


    internal class TransportMulticastQosPolicyPlugin :
        InterpretedTypePlugin<
            TransportMulticastQosPolicy,
            TransportMulticastQosPolicyUnmanaged>
    {
        internal TransportMulticastQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.TransportMulticastQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }


        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory dynamicTypeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The sequence type is created from its element type with a bound of 4, and the
            // members are numbered 0 and 1 to match the unmanaged field order.
            StructMember[] members = new StructMember[] {
            new StructMember(
                "value",
                typeSupportFactory.
                    CreateSequenceWithAccessInfo(
                        dynamicTypeFactory,
                        TransportMulticastSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        4),
                0,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "kind",
                TransportMulticastQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                1,
                false,
                false, /* IsKey */
                false)};


            // Builds the struct under the scoped name DDSMonitoring::TransportMulticastQosPolicy
            // with appendable extensibility.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.APPENDABLE).
                WithName("DDSMonitoring::TransportMulticastQosPolicy").
                    AddMembers(members);

            // This DynamicType is what the plugin constructor passes to its base, bound to
            // TransportMulticastQosPolicyUnmanaged.
            return typeSupportFactory.CreateTypeWithAccessInfo<TransportMulticastQosPolicyUnmanaged>(type);
        }
    }
}
