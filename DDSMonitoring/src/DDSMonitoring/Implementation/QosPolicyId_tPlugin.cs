/*
 * Declares QosPolicyId_t to the runtime as an alias of a 32-bit signed integer. The constructor
 * passes the base the managed type name and the non-public form of the alias. CreateDynamicType
 * with its default argument of true gives the public form, built through the public type factory.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class QosPolicyId_tPlugin :
        InterpretedTypePlugin<QosPolicyId_t, QosPolicyId_tUnmanaged>
    {
        internal QosPolicyId_tPlugin()
            : base("global::DDSMonitoring.QosPolicyId_t",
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

            return typeSupportFactory.CreateAliasWithAccessInfo<QosPolicyId_tUnmanaged>(
                factory,
                "QosPolicyId_t",
                factory.GetPrimitiveType<int>());
        }
    }
}
