/*
 * Converts RENLAREXInstanceHandle between a managed class and a native struct made of a 16-byte
 * array, an unsigned length and a validity flag. The native mirror stores the flag as a byte and
 * turns it into a bool on the way out. NativeUnmanagedArray handles allocating, copying and
 * releasing the array. CreateDynamicType declares the three members in the same order, with ids 0
 * to 2.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    public struct RENLAREXInstanceHandleUnmanaged : INativeTopicType<RENLAREXInstanceHandle>
    {
        private NativeUnmanagedArray value;
        private uint length;
        /// <summary>
        /// Stored as a byte, not a bool. FromNative treats any nonzero byte as true, and ToNative
        /// writes 1 for true and 0 for false.
        /// </summary>
        private byte isValid;

        public void Destroy(bool optionalsOnly)
        {
            // The array is the only field that owns native memory, so it alone is passed the
            // Destroy request.
            value.Destroy(optionalsOnly);
        }

        public void FromNative(RENLAREXInstanceHandle sample, bool keysOnly = false)
        {
            // The count of 16 must stay the same as in Initialize, ToNative and the array member
            // declared in CreateDynamicType.
            value.FromNative<byte>(sample.value, 16);
            sample.length = length;
            sample.isValid = System.Convert.ToBoolean(isValid);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Starts with sixteen bytes, a length of 0 and the flag cleared, so a fresh handle
            // reads back as not valid.
            value.Initialize<byte>(16, allocateMemory);
            length = 0;
            isValid = 0;
        }

        public void ToNative(RENLAREXInstanceHandle sample, bool keysOnly = false)
        {
            value.ToNative<byte>(sample.value, 16);
            length = sample.length;
            isValid = System.Convert.ToByte(sample.isValid);
        }
    }

    internal class RENLAREXInstanceHandlePlugin :
        InterpretedTypePlugin<RENLAREXInstanceHandle, RENLAREXInstanceHandleUnmanaged>
    {
        /// <summary>
        /// Builds the non-public struct type immediately and gives it to the base with the managed
        /// type name.
        /// </summary>
        internal RENLAREXInstanceHandlePlugin()
            : base("global::DDSMonitoring.RENLAREXInstanceHandle",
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

            return typeSupportFactory.CreateTypeWithAccessInfo<RENLAREXInstanceHandleUnmanaged>(
                factory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::RENLAREXInstanceHandle")
                .AddMembers(
                    new StructMember("value", typeSupportFactory.CreateArrayWithAccessInfo<byte>(factory, factory.GetPrimitiveType<byte>(), 16), 0),
                    new StructMember("length", factory.GetPrimitiveType<uint>(), 1),
                    new StructMember("isValid", factory.GetPrimitiveType<bool>(), 2)
                ));
        }
    }
}
