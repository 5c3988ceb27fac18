/*
 * Exposes ReturnCode_t as an alias over the 32-bit signed integer primitive. The constructor
 * builds the non-public alias immediately and hands it to the base with the managed type name.
 * Callers of CreateDynamicType get the public alias unless they pass false.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class ReturnCode_tPlugin :
        InterpretedTypePlugin<ReturnCode_t, ReturnCode_tUnmanaged>
    {
        internal ReturnCode_tPlugin()
            : base("global::DDSMonitoring.ReturnCode_t",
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

            return typeSupportFactory.CreateAliasWithAccessInfo<ReturnCode_tUnmanaged>(
                factory,
                "ReturnCode_t",
                factory.GetPrimitiveType<int>());
        }
    }
}
