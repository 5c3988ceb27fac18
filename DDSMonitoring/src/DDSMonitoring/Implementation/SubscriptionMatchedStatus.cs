namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    /// <summary>
    /// Native layout of the subscription-matched record. It mirrors the publication-matched record,
    /// except that it holds a publication handle.
    /// </summary>
    public struct SubscriptionMatchedStatusUnmanaged : INativeTopicType<SubscriptionMatchedStatus>
    {
        /// <summary>
        /// Total cumulative number of times the concerned DataReader
        /// discovered a "match" with a DataWriter.  That is, it found a
        /// DataWriter for the same Topic with a requested QosPolicy that
        /// is compatible with that offered by the DataReader.
        /// </summary>
        private int total_count;

        /// <summary>
        /// The change in total_count since the last time the listener was
        /// called or the status was read.
        /// </summary>
        private int total_count_change;

        /// <summary>
        /// The number of DataWriters currently matched to the concerned DataReader.
        /// </summary>
        private int current_count;

        /// <summary>
        /// The maximum value of current_count over the entire lifetime of the reader.
        /// </summary>
        private int current_count_peak;

        /// <summary>
        /// The change in current_count since the last time the listener was called or the status was read.
        /// </summary>
        private int current_count_change;

        /// <summary>
        /// Handle to last DataWriter that matched the concerned DataReader.
        /// </summary>
        private RENLAREXInstanceHandleUnmanaged last_publication_handle;

        /// <summary>
        /// The publication handle is the only member that needs native cleanup.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // There are no optional members, so a request limited to optionals returns
            // immediately.
            if (optionalsOnly) return;
            this.last_publication_handle.Destroy (optionalsOnly);
        }

        /// <summary>
        /// Copies the counters by value and lets the handle fill the sample's handle object.
        /// </summary>
        public void FromNative(SubscriptionMatchedStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.current_count = this.current_count;
            sample.current_count_peak = this.current_count_peak;
            sample.current_count_change = this.current_count_change;
            this.last_publication_handle.FromNative (sample.last_publication_handle, false);
        }

        /// <summary>
        /// Resets all counters to zero. The handle is initialized with the caller's allocation
        /// flags.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            total_count = 0;
            total_count_change = 0;
            current_count = 0;
            current_count_peak = 0;
            current_count_change = 0;
            this.last_publication_handle.Initialize (allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Keep this method in step with FromNative, so that every field is written in both
        /// directions.
        /// </summary>
        public void ToNative(SubscriptionMatchedStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.current_count = sample.current_count;
            this.current_count_peak = sample.current_count_peak;
            this.current_count_change = sample.current_count_change;
            this.last_publication_handle.ToNative (sample.last_publication_handle, false);
        }
    }

    /// <summary>
    /// Plugin that registers the subscription-matched record under its qualified bus name.
    /// </summary>
    internal class SubscriptionMatchedStatusPlugin : InterpretedTypePlugin<SubscriptionMatchedStatus, SubscriptionMatchedStatusUnmanaged>
    {
        internal SubscriptionMatchedStatusPlugin()
            : base("global::DDSMonitoring.SubscriptionMatchedStatus", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Member indices 0 to 5 follow the unmanaged struct's field order. The handle comes last,
        /// at index 5.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] structMembers = new StructMember[] {
                    new StructMember("total_count", typeFactory.GetPrimitiveType<System.Int32>(), 0, false, false, false),
                    new StructMember("total_count_change", typeFactory.GetPrimitiveType<System.Int32>(), 1, false, false, false),
                    new StructMember("current_count", typeFactory.GetPrimitiveType<System.Int32>(), 2, false, false, false),
                    new StructMember("current_count_peak", typeFactory.GetPrimitiveType<System.Int32>(), 3, false, false, false),
                    new StructMember("current_count_change", typeFactory.GetPrimitiveType<System.Int32>(), 4, false, false, false),
                    new StructMember("last_publication_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                };

            return typeSupportFactory.CreateTypeWithAccessInfo<SubscriptionMatchedStatusUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::SubscriptionMatchedStatus").AddMembers(structMembers));
        }
    }
}
