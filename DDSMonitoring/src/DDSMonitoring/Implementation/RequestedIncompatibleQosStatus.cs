namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    /// <summary>
    /// Native layout of the requested-incompatible QoS record. The field order must match member
    /// indices 0 to 3 declared by the plugin below.
    /// </summary>
    public struct RequestedIncompatibleQosStatusUnmanaged : INativeTopicType<RequestedIncompatibleQosStatus>
    {
        /// <summary>
        /// Total cumulative number of times the concerned DataReader
        /// discovered a DataWriter for the same Topic with a requested
        /// QosPolicy that is incompatible with that offered by the DataWriter.
        /// </summary>
        private int total_count;

        /// <summary>
        /// The change in total_count since the last time the listener was
        /// called or the status was read.
        /// </summary>
        private int total_count_change;

        /// <summary>
        /// The QosPolicy ID of one of the policies that was found to be incompatible the last time an incompatibility was detected.
        /// </summary>
        private int last_policy_id;

        /// <summary>
        /// A list containing for each policy the total number of times that the concerned DataReader discovered a DataWriter for the same Topic with an incompatible QosPolicy.
        /// </summary>
        private NativeSeq policies;

        /// <summary>
        /// Only the policies sequence owns native memory, so it is the only field released here.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // A call for optional members only has nothing to release, since this record declares
            // no optional members.
            if (optionalsOnly) return;
            policies.Destroy<QosPolicyCount, QosPolicyCountUnmanaged> (optionalsOnly);
        }

        /// <summary>
        /// Copies the counters into the managed sample and then fills its policies list from the
        /// native sequence.
        /// </summary>
        public void FromNative(RequestedIncompatibleQosStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.last_policy_id = this.last_policy_id;
            policies.FromNative<QosPolicyCount, QosPolicyCountUnmanaged>(sample.policies, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            total_count = 0;
            total_count_change = 0;
            last_policy_id = 0;
            // Reserves room for 64 policy counts, which matches the bound of 64 in the dynamic
            // type, so every element the type allows fits.
            policies.Initialize<QosPolicyCount, QosPolicyCountUnmanaged> (64, 64, allocateMemory);
        }

        /// <summary>
        /// Copies the managed counters and policies into native memory. A policies list longer than
        /// 64 exceeds the bound the type declares.
        /// </summary>
        public void ToNative(RequestedIncompatibleQosStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.last_policy_id = sample.last_policy_id;
            policies.ToNative<QosPolicyCount, QosPolicyCountUnmanaged>(sample.policies, false);
        }
    }

    /// <summary>
    /// Plugin that registers the requested-incompatible QoS record under its qualified name, using
    /// the non-public type factory.
    /// </summary>
    internal class RequestedIncompatibleQosStatusPlugin : InterpretedTypePlugin<RequestedIncompatibleQosStatus, RequestedIncompatibleQosStatusUnmanaged>
    {
        internal RequestedIncompatibleQosStatusPlugin()
            : base("global::DDSMonitoring.RequestedIncompatibleQosStatus", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// With the default of true, the public type factory builds the type. The plugin
        /// constructor passes false instead.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] structMembers = new StructMember[] {
                    new StructMember("total_count", typeFactory.GetPrimitiveType<System.Int32>(), 0, false, false, false),
                    new StructMember("total_count_change", typeFactory.GetPrimitiveType<System.Int32>(), 1, false, false, false),
                    new StructMember("last_policy_id", QosPolicyId_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                    new StructMember("policies", typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory, QosPolicyCountSupport.Instance.GetDynamicTypeInternal(isPublic), 64), 3, false, false, false),
                };

            return typeSupportFactory.CreateTypeWithAccessInfo<RequestedIncompatibleQosStatusUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::RequestedIncompatibleQosStatus").AddMembers(structMembers));
        }
    }
}
