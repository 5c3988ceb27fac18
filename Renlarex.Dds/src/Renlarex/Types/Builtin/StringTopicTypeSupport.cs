using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin
{
    // Mapping between native and managed versions of StringTopicType.
    internal struct StringTopicTypeUnmanaged : INativeTopicType<StringTopicType>
    {
        /// <summary>
        /// Pointer to a native string that Initialize or ToNative allocates; IntPtr.Zero when no
        /// memory was allocated.
        /// </summary>
        private IntPtr value;

        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            // The zero check keeps Destroy from freeing a pointer that was never allocated, as
            // happens when Initialize ran with allocateMemory false.
            if (value != IntPtr.Zero)
            {
                GlobalFunctions.DDS_String_free(value);
            }
        }

        /// <summary>
        /// PtrToStringAnsi gives null when the pointer is zero, so Value can be null after this
        /// call.
        /// </summary>
        public void FromNative(StringTopicType sample, bool keysOnly = false)
        {
            sample.Value = Marshal.PtrToStringAnsi(this.value);
        }

        public void Initialize(bool allocatePointers, bool allocateMemory)
        {
            if (allocateMemory)
            {
                unsafe
                {
                    // This bound matches the 1024 bound of the "value" member in
                    // CreateDynamicType.
                    const int bound = 1024;
                    this.value = GlobalFunctions.DDS_String_alloc(bound).CheckResult();
                }
            }
        }

        public unsafe void ToNative(StringTopicType sample, bool keysOnly = false)
        {
            // The string interpretation for Marshal (string), is by default Unicode which
            // overflows when memory is allocated with as bound. We therefore do this conversion
            // manually.
            var valuePtr = Marshal.StringToHGlobalAnsi(sample.Value);
            // The field is pinned so that its address can be handed over, letting
            // DDS_String_replace store the new pointer back into it.
            fixed (void * value = &(this.value))
            {
                var result = GlobalFunctions.DDS_String_replace((IntPtr)value, valuePtr);
                // It seems the managed memory is no longer required after the first ToNative.
                Marshal.FreeHGlobal(valuePtr);
                result.CheckResult();
            }
        }
    }

    internal class StringTopicTypePlugin :
        InterpretedTypePlugin<StringTopicType, StringTopicTypeUnmanaged>
    {
        /// <summary>
        /// The type name "StringTopicType" must match the name StringSupport.RegisterType forces,
        /// so both supports register under one name.
        /// </summary>
        internal StringTopicTypePlugin()
            : base("StringTopicType", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);

            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new System.Collections.Generic.List<StructMember>
            {
                new StructMember("value", factory.CreateString(1024))
            };
            
            return typeSupportFactory.CreateTypeWithAccessInfo<StringTopicTypeUnmanaged>(
                factory
                    .BuildStruct()
                    .WithName("StringTopicType")
                    .AddMembers(members));
        }
    }

    /// <summary>
    /// %TypeSupport for the builtin topic type StringTopicType.
    /// </summary>
    /// <remarks>
    /// This type supports the registration of user data types as DDS types, as well as generic
    /// serialization and deserialization.
    /// </remarks>
    public class StringTopicTypeSupport : TypeSupport<StringTopicType>
    {
        /// <summary>
        /// Instance of the %TypeSupport.
        /// </summary>
        public static StringTopicTypeSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
                .CreateTypeSupport<StringTopicTypeSupport, StringTopicType>();

        /// <summary>
        /// Creates an instance of the type.
        /// </summary>
        public StringTopicTypeSupport()
            : base(
                new StringTopicTypePlugin(),
                new Lazy<DynamicType>(() =>
                    StringTopicTypePlugin.CreateDynamicType(true)))
        {
        }
    }

    // There is a special internal type support for the primitive string, that is not exposed to
    // users as they should use the StringTopicTypeSupport. This type is only used internally,
    // to register the string primitive type.
    internal class StringSupport : TypeSupport<string>
    {
        // Override the default registration so that we do not register the plugin twice with
        // the same name. Duplicated registration of the same type name is discouraged as it is
        // very likely to be a bug and there is no need to support it.
        public sealed override void RegisterType(DomainParticipant participant, string type)
        {
            // The type name passed in is ignored; every registration uses "StringTopicType".
            base.RegisterType(participant, "StringTopicType");
        }

        /// <summary>
        /// Instance of the %TypeSupport.
        /// </summary>
        public static StringSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
                .CreateTypeSupport<StringSupport, string>();

        /// <summary>
        /// StringSupport uses the same plugin and dynamic type as StringTopicTypeSupport, so both
        /// map to one native layout.
        /// </summary>
        public StringSupport()
            : base(
                new StringTopicTypePlugin(),
                new Lazy<DynamicType>(() =>
                    StringTopicTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}
