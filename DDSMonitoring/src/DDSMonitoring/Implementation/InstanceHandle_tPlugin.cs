using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Alias plugin: InstanceHandle_t is described as the RENLAREXInstanceHandle struct.
    /// </summary>
    internal class InstanceHandle_tPlugin :
        InterpretedTypePlugin<InstanceHandle_t, InstanceHandle_tUnmanaged>
    {
        internal InstanceHandle_tPlugin()
            : base("global::DDSMonitoring.InstanceHandle_t",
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

            // Reuses the RENLAREXInstanceHandle type in the same public or private form requested, so
            // both stay identical.
            return typeSupportFactory.CreateAliasWithAccessInfo<InstanceHandle_tUnmanaged>(
                factory,
                "InstanceHandle_t",
                RENLAREXInstanceHandleSupport.Instance.GetDynamicTypeInternal(isPublic));
        }
    }
}
