/*
 * Moves EndpointGroup_t samples between a managed class and a native struct that holds a string
 * role_name bounded at 255 and an int quorum. The native mirror owns the string's storage.
 * Initialize allocates it, ToNative fills it once a null name has been rejected, FromNative reads
 * it back, and Destroy frees it. CreateDynamicType describes the same two members, with the same
 * bound of 255, as a final struct.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    public struct EndpointGroup_tUnmanaged : INativeTopicType<EndpointGroup_t>
    {
        private NativeString role_name;
        private int quorum;

        public void Destroy(bool optionalsOnly)
        {
            // The only member with storage is a required string, so a request to free optional
            // members only frees nothing.
            if (optionalsOnly) { return; }
            role_name.Destroy();
        }

        public void FromNative(EndpointGroup_t sample, bool keysOnly = false)
        {
            // Reads the native string into a new managed value, then copies quorum, which is a
            // plain value.
            sample.role_name = role_name.FromNative();
            sample.quorum = quorum;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // The bound of 255 here must match the one in ToNative and in the string type declared
            // in CreateDynamicType.
            role_name.Initialize(255, allocateMemory);
            quorum = 0;
        }

        public void ToNative(EndpointGroup_t sample, bool keysOnly = false)
        {
            // This check runs before any copy. A null name therefore throws ArgumentNullException
            // and leaves both native fields as they were.
            if (sample.role_name == null)
            {
                throw new System.ArgumentNullException(
                    "role_name",
                    "Non-optional string role_name cannot be null.");
            }
            // Copies the name into the native string with the same bound of 255 used when it was
            // allocated.
            role_name.ToNative(sample.role_name, 255);
            quorum = sample.quorum;
        }
    }

    internal class EndpointGroup_tPlugin :
        InterpretedTypePlugin<EndpointGroup_t, EndpointGroup_tUnmanaged>
    {
        internal EndpointGroup_tPlugin()
            : base("global::DDSMonitoring.EndpointGroup_t",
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

            return typeSupportFactory.CreateTypeWithAccessInfo<EndpointGroup_tUnmanaged>(
                factory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::EndpointGroup_t")
                .AddMembers(
                    new StructMember("role_name", factory.CreateString(255), 0),
                    new StructMember("quorum", factory.GetPrimitiveType<int>(), 1)
                ));
        }
    }
}
