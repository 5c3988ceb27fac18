/*
 * Describes the offered-incompatible-QoS status as an appendable dynamic struct named
 * DDSMonitoring::OfferedIncompatibleQosStatus and pairs it, through the plugin, with the managed
 * type and its unmanaged counterpart.
 */
namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    internal class OfferedIncompatibleQosStatusPlugin : InterpretedTypePlugin<OfferedIncompatibleQosStatus, OfferedIncompatibleQosStatusUnmanaged>
    {
        /// <summary>
        /// Passes false to CreateDynamicType, so the struct and its nested types come from the
        /// factory GetTypeFactory returns for false.
        /// </summary>
        internal OfferedIncompatibleQosStatusPlugin()
            : base("global::DDSMonitoring.OfferedIncompatibleQosStatus", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The struct has two Int32 counters, then last_policy_id and policies. Those two take
            // their types from other type supports using the same isPublic flag. policies is a
            // sequence of QosPolicyCount built with 64 passed to CreateSequenceWithAccessInfo.
            StructMember[] structMembers = new StructMember[] {
                    new StructMember("total_count", typeFactory.GetPrimitiveType<System.Int32>(), 0, false, false, false),
                    new StructMember("total_count_change", typeFactory.GetPrimitiveType<System.Int32>(), 1, false, false, false),
                    new StructMember("last_policy_id", QosPolicyId_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                    new StructMember("policies", typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory, QosPolicyCountSupport.Instance.GetDynamicTypeInternal(isPublic), 64), 3, false, false, false),
                };

            return typeSupportFactory.CreateTypeWithAccessInfo<OfferedIncompatibleQosStatusUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::OfferedIncompatibleQosStatus").AddMembers(structMembers));
        }
    }
}
