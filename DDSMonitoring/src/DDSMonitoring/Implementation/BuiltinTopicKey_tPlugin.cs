/*
 * Maps BuiltinTopicKey_t, a final struct whose only member is a fixed array of four 32-bit
 * integers, between a managed class and a native struct. BuiltinTopicKey_tUnmanaged is the native
 * mirror, and each of its four methods hands the array to a NativeUnmanagedArray with a count of
 * 4. The plugin builds the dynamic type with that same element count, so the mirror and the
 * description must agree on 4.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Native-side copy of the key. Its layout is a single array field, matching the one member
    /// declared in CreateDynamicType.
    /// </summary>
    public struct BuiltinTopicKey_tUnmanaged : INativeTopicType<BuiltinTopicKey_t>
    {
        private NativeUnmanagedArray value;

        public void Destroy(bool optionalsOnly)
        {
            // The array is the only field, so this passes optionalsOnly straight to it and leaves
            // the decision to the array.
            value.Destroy(optionalsOnly);
        }

        public void FromNative(BuiltinTopicKey_t sample, bool keysOnly = false)
        {
            // Copies four native elements into sample.value. A different count here would stop
            // matching the declared array length of 4.
            value.FromNative<System.Int32>(sample.value, 4);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Sets up room for four ints. The allocatePointers flag is not used, because the array
            // is the only field.
            value.Initialize<System.Int32>(4, allocateMemory);
        }

        public void ToNative(BuiltinTopicKey_t sample, bool keysOnly = false)
        {
            // The keysOnly flag is ignored. The whole four-element array is copied either way,
            // since it is the type's only member.
            value.ToNative<System.Int32>(sample.value, 4);
        }
    }

    internal class BuiltinTopicKey_tPlugin :
        InterpretedTypePlugin<BuiltinTopicKey_t, BuiltinTopicKey_tUnmanaged>
    {
        /// <summary>
        /// Builds the non-public form of the type right away and hands it to the base along with
        /// the fully qualified managed name.
        /// </summary>
        internal BuiltinTopicKey_tPlugin()
            : base("global::DDSMonitoring.BuiltinTopicKey_t",
                   false,
                   CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal
                .GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal
                .TypeSupportFactory;

            // Member id 0 is the array, created with int as its element type and a length of 4.
            return typeSupportFactory.CreateTypeWithAccessInfo<BuiltinTopicKey_tUnmanaged>(
                factory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::BuiltinTopicKey_t")
                .AddMembers(
                    new StructMember("value", typeSupportFactory.CreateArrayWithAccessInfo<System.Int32>(factory, factory.GetPrimitiveType<int>(), 4), 0)
                ));
        }
    }
}
