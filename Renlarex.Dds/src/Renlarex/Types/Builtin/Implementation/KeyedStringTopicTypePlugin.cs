/*
 * Marshals a pair of bounded strings, a key and a value, between the managed KeyedStringTopicType
 * and a native struct, and builds the matching dynamic type registered under the name KeyedString.
 * Initialize, ToNative and FromNative use the same bound of 1024 for both strings as the type
 * built in CreateDynamicType. The key is always handled before the value, so key-only calls can
 * stop after it.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Builtin.Implementation;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin.Implementation
{
    // Native equivalent of KeyedStringTopicType.
    internal struct KeyedStringTopicTypeUnmanaged : INativeTopicType<KeyedStringTopicType>
    {
        private NativeString Key;
        private NativeString Value;

        public void Destroy(bool optionalsOnly)
        {
            // A request to free only optionals frees nothing, since this early return skips both
            // strings.
            if (optionalsOnly)
            {
                return;
            }

            Key.Destroy();
            Value.Destroy();
        }

        public void FromNative(KeyedStringTopicType sample, bool keysOnly = false)
        {
            sample.Key = Key.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Value = Value.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Key.Initialize(1024, allocateMemory);
            Value.Initialize(1024, allocateMemory);
        }

        public void ToNative(KeyedStringTopicType sample, bool keysOnly = false)
        {
            Key.ToNative(sample.Key, 1024);

            if (keysOnly)
            {
                return;
            }

            Value.ToNative(sample.Value, 1024);
        }
    }

    internal class KeyedStringTopicTypePlugin :
        InterpretedTypePlugin<KeyedStringTopicType, KeyedStringTopicTypeUnmanaged>
    {
        /// <summary>
        /// The plugin is built with the internal type factory, while the public type support builds
        /// its own copy with CreateDynamicType(true).
        /// </summary>
        internal KeyedStringTopicTypePlugin()
            : base("KeyedString", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            var value = factory.CreateString(1024);
            // Both members reuse the single string type object. Unlike the octets type, no member
            // ids are passed, so the StructMember defaults apply.
            var members = new StructMember[]
            {
                new ("key", value, isKey: true),
                new ("value", value)
            };
            var type = typeSupportFactory.CreateTypeWithAccessInfo<
                KeyedStringTopicTypeUnmanaged>(
                factory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                    .WithName("KeyedString")
                    .AddMembers(members));

            return type;
        }
    }
}
