/*
 * Marshals a keyed byte sample between the managed KeyedOctetsTopicType and a native struct made
 * of a bounded string key and a byte sequence, and builds the matching dynamic type. The plugin
 * gives the unmanaged struct to its interpreted base, which calls Initialize, ToNative, FromNative
 * and Destroy on it. The bounds appear both in the struct methods and in CreateDynamicType: 1024
 * for the key and 2048 for the value. A change to either bound must be made in both places.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Serialization;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Builtin.Implementation;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin.Implementation
{
    // Native equivalent of KeyedOctetsTopicType.
    internal struct KeyedOctetsTopicTypeUnmanaged :
        INativeTopicType<KeyedOctetsTopicType>
    {
        private NativeString Key;
        private NativeSeq Value;

        public void Destroy(bool optionalsOnly)
        {
            // When only optionals are to be released, both members are left untouched, so the
            // Value.Destroy call below is reached only with false.
            if (optionalsOnly)
            {
                return;
            }

            Key.Destroy();
            Value.Destroy(optionalsOnly);
        }

        public void FromNative(KeyedOctetsTopicType sample, bool keysOnly = false)
        {
            sample.Key = Key.FromNative();

            // The key is copied before this check, so a key-only read still yields the instance
            // key.
            if (keysOnly)
            {
                return;
            }

            Value.FromNative((Sequence<byte>)sample.Value);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // allocatePointers is ignored, and allocateMemory is passed through unchanged to both
            // members.
            Key.Initialize(1024, allocateMemory);
            Value.Initialize<byte>(2048, 2048, allocateMemory);
        }

        public void ToNative(KeyedOctetsTopicType sample, bool keysOnly = false)
        {
            Key.ToNative(sample.Key, 1024);

            if (keysOnly)
            {
                return;
            }

            Value.ToNative((Sequence<byte>)sample.Value);
        }
    }

    internal class KeyedOctetsTopicTypePlugin :
        InterpretedTypePlugin<KeyedOctetsTopicType, KeyedOctetsTopicTypeUnmanaged>
    {
        internal KeyedOctetsTopicTypePlugin()
            : base("KeyedOctetsTopicType", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var value = factory.CreateString(1024);
            // Member ids 0 and 1 are given explicitly, and only the string member is marked as
            // key.
            var members = new StructMember[]
            {
                new StructMember("key", value, 0, isKey: true),
                new StructMember(
                    "value",
                    typeSupportFactory.CreateSequenceWithAccessInfo(
                        factory,
                        factory.GetPrimitiveType<byte>(),
                        2048),
                    1)
            };

            return typeSupportFactory.CreateTypeWithAccessInfo<
                KeyedOctetsTopicTypeUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                    .WithName("KeyedOctetsTopicType")
                    .AddMembers(members));
        }
    }
}
