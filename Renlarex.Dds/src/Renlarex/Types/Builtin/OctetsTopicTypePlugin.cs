/*
 * Marshals an unkeyed sample holding one byte sequence of at most 2048 elements between
 * OctetsTopicType and a native struct, and builds the dynamic type named Octets. With no key
 * member, keysOnly is ignored and every conversion moves the whole sequence.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Serialization;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin
{
    // Native equivalent of OctetsTopicType.
    internal struct OctetsTopicTypeUnmanaged : INativeTopicType<OctetsTopicType>
    {
        private NativeSeq value;

        public void Destroy(bool optionalsOnly)
        {
            // Unlike the keyed types, optionalsOnly is forwarded to the sequence instead of
            // causing an early return.
            value.Destroy(optionalsOnly);
        }

        public void FromNative(OctetsTopicType sample, bool keysOnly = false)
        {
            value.FromNative((Sequence<byte>)sample.Value);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // With allocateMemory false, nothing is initialized here, and allocatePointers is not
            // used.
            if (allocateMemory)
            {
                value.Initialize<byte>(2048, 2048, true);
            }
        }

        public void ToNative(OctetsTopicType sample, bool keysOnly = false)
        {
            value.ToNative((Sequence<byte>)sample.Value);
        }
    }

    internal class OctetsTopicTypePlugin :
        InterpretedTypePlugin<OctetsTopicType, OctetsTopicTypeUnmanaged>
    {
        internal OctetsTopicTypePlugin()
            : base("Octets", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // No extensibility is set on this builder, unlike the keyed types, so the builder's
            // default applies. The 2048 bound must match the one in Initialize.
            return typeSupportFactory.CreateTypeWithAccessInfo<OctetsTopicTypeUnmanaged>(
                factory
                    .BuildStruct()
                    .WithName("Octets")
                    .AddMember(new StructMember(
                        "value",
                        typeSupportFactory.CreateSequenceWithAccessInfo(
                            factory,
                            factory.GetPrimitiveType<byte>(),
                            2048))));
        }
    }
}
