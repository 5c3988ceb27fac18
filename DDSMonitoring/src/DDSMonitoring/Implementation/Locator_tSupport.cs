/*
 * Converts a Locator_t value between managed and native form and describes it as a dynamic struct.
 * The native struct keeps kind and _port as plain integers, address as a fixed 16-byte native
 * array and encapsulations as a native sequence of ushort. Initialize sets up those two buffers,
 * ToNative and FromNative copy field by field in each direction, and Destroy releases the buffers.
 * The plugin builds the matching description once, repeating the 16 and the sequence bound of 8
 * used by the native struct, so a change to one size must be made in both places.
 */
namespace DDSMonitoring.Implementation
{
    #region Locator_tPlugin

    /**
     * The native type for structure Locator_t
     */
    unsafe public struct Locator_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<Locator_t>
    {
        private int kind;
        private uint _port;
        /// <summary>
        /// Fixed block of 16 bytes; every copy and the Initialize call pass 16 as its length.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeUnmanagedArray address;
        /// <summary>
        /// Sequence of ushort values; the dynamic type describes its elements as EncapsulationId_t,
        /// whose alias is also a ushort, so the element sizes agree.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq encapsulations;

        /// <summary>
        /// Only the array and the sequence own native storage, so kind and _port need no release;
        /// optionalsOnly is forwarded unchanged.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            address.Destroy(optionalsOnly);
            encapsulations.Destroy(optionalsOnly);
        }

        public void FromNative(Locator_t sample, bool
            keysOnly = false)
        {
            sample.kind = kind;
            sample._port = _port;
            // Copies the 16 native bytes into sample.address.
            address.FromNative<byte>(sample.address, 16);
            // The managed encapsulations field is cast through object to Sequence<ushort>, so at
            // run time it must be that sequence type or the cast throws InvalidCastException.
            encapsulations.FromNative<ushort>((Renlarex.Types.Sequence<ushort>)(object)sample.encapsulations);
        }

        public void Initialize(bool allocatePointers = true,
                                bool allocateMemory = true)
        {
            kind = 0;
            _port = 0;
            // The sizes match the dynamic type: 16 array elements, and 8 passed twice for the
            // sequence, whose declared bound is 8. allocateMemory is forwarded, while
            // allocatePointers is not used by these members.
            address.Initialize<byte>(16, allocateMemory);
            encapsulations.Initialize<ushort>(8, 8, allocateMemory);
        }

        public void ToNative(Locator_t sample, bool keysOnly = false)
        {
            // The scalars are copied as they are, with no range check on kind or _port.
            kind = sample.kind;
            _port = sample._port;
            // Reads 16 bytes from sample.address; the count is fixed rather than taken from the
            // managed array.
            address.ToNative<byte>(sample.address, 16);
            // Uses the same cast through object to Sequence<ushort> as FromNative.
            encapsulations.ToNative<ushort>((Renlarex.Types.Sequence<ushort>)(object)sample.encapsulations);
        }
    }

    /**
     * The plugin class for a user data type with native mapping.
     *
     * The user-defined structure Locator_t is mapped to
     * the native type Locator_tUnmanaged.
     */
    internal class Locator_tPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<Locator_t, Locator_tUnmanaged>
    {
        /**
         * Initializes an instance of the plugin.
         *
         * This constructor is used by the generated support class,
         * Locator_tSupport, responsible for creating, deleting, and
         * copying topic types as well as other functionalities.
         */
        internal Locator_tPlugin()
            : base($"global::DDSMonitoring.Locator_t", false, CreateDynamicType(false))
        {
        }

        /**
         * Creates the DynamicType of the topic data type.
         */
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                            Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Member IDs 0 to 3 follow the field order of Locator_tUnmanaged; address is a
            // one-dimension array of 16 bytes and encapsulations a sequence bounded at 8 elements.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[]
            {
                new Renlarex.Types.Dynamic.StructMember(
                        "kind",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<int>(),
                        0,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "_port",
                        (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<uint>(),
                        1,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "address",
                        (Renlarex.Types.Dynamic.DynamicType)typeSupportFactory.CreateArrayWithAccessInfo<byte>(
                            factory, 
                            (Renlarex.Types.Dynamic.DynamicType)factory.GetPrimitiveType<byte>(), 
                            new uint[]{16}),
                        2,
                        false, false, false),
                new Renlarex.Types.Dynamic.StructMember(
                        "encapsulations",
                        (Renlarex.Types.Dynamic.DynamicType)typeSupportFactory.CreateSequenceWithAccessInfo(
                            factory, 
                            EncapsulationId_tSupport.Instance.GetDynamicTypeInternal(isPublic), 
                            8),
                        3,
                        false, false, false)
            };
            // Appendable struct named DDSMonitoring::Locator_t, linked to Locator_tUnmanaged by
            // the type argument.
            return typeSupportFactory.CreateTypeWithAccessInfo<Locator_tUnmanaged>(
                            factory.BuildStruct().WithExtensibility(
                                Omg.Types.ExtensibilityKind.Appendable)
                            .WithName("DDSMonitoring::Locator_t")
                            .AddMembers(members));
        }
    }

    #endregion // Locator_tPlugin
} // namespace DDSMonitoring.Implementation
