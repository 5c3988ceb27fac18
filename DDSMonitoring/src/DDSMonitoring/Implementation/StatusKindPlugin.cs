/*
 * Describes StatusKind as an alias over an unsigned 64-bit integer, so values of this type keep
 * the full ulong range. CreateDynamicType chooses the public or non-public factory from isPublic.
 * The plugin constructor uses the non-public result.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class StatusKindPlugin :
        InterpretedTypePlugin<StatusKind, StatusKindUnmanaged>
    {
        internal StatusKindPlugin()
            : base("global::DDSMonitoring.StatusKind",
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

            return typeSupportFactory.CreateAliasWithAccessInfo<StatusKindUnmanaged>(
                factory,
                "StatusKind",
                factory.GetPrimitiveType<ulong>());
        }
    }
}
