/*
 * Registers DomainId_t as an alias of the 32-bit signed integer primitive. CreateDynamicType takes
 * its type factory from isPublic. The plugin constructor asks for the non-public form and passes
 * it to the base with the managed type name.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class DomainId_tPlugin :
        InterpretedTypePlugin<DomainId_t, DomainId_tUnmanaged>
    {
        internal DomainId_tPlugin()
            : base("global::DDSMonitoring.DomainId_t",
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

            // The alias name has no module prefix, unlike struct names such as
            // DDSMonitoring::Duration_t.
            return typeSupportFactory.CreateAliasWithAccessInfo<DomainId_tUnmanaged>(
                factory,
                "DomainId_t",
                factory.GetPrimitiveType<int>());
        }
    }
}
