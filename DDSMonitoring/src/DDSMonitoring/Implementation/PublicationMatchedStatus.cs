namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    /// <summary>
    /// Native layout of the publication-matched record. Its six fields must stay in the order of
    /// member indices 0 to 5 declared by the plugin.
    /// </summary>
    public struct PublicationMatchedStatusUnmanaged : INativeTopicType<PublicationMatchedStatus>
    {
        /// <summary>
        /// Total cumulative number of times the concerned DataWriter
        /// discovered a "match" with a DataReader.  That is, it found a
        /// DataReader for the same Topic with a requested QosPolicy that
        /// is compatible with that offered by the DataWriter.
        /// </summary>
        private int total_count;

        /// <summary>
        /// The change in total_count since the last time the listener was
        /// called or the status was read.
        /// </summary>
        private int total_count_change;

        /// <summary>
        /// The number of DataReaders currently matched to the concerned DataWriter.
        /// </summary>
        private int current_count;

        /// <summary>
        /// The maximum value of current_count over the entire lifetime of
        /// the writer.
        /// </summary>
        private int current_count_peak;

        /// <summary>
        /// The change in current_count since the last time the listener
        /// was called or the status was read.
        /// </summary>
        private int current_count_change;

        /// <summary>
        /// Handle to last DataReader that matched the concerned
        /// DataWriter.
        /// </summary>
        private RENLAREXInstanceHandleUnmanaged last_subscription_handle;

        /// <summary>
        /// Only the subscription handle can hold native resources, so it is the only field
        /// destroyed.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // This record has no optional members, so a call limited to optionals does nothing.
            if (optionalsOnly) return;
            this.last_subscription_handle.Destroy (optionalsOnly);
        }

        /// <summary>
        /// The five counters are copied by value. The handle converts itself into the sample's
        /// handle object.
        /// </summary>
        public void FromNative(PublicationMatchedStatus sample, bool keysOnly = false)
        {
            sample.total_count = this.total_count;
            sample.total_count_change = this.total_count_change;
            sample.current_count = this.current_count;
            sample.current_count_peak = this.current_count_peak;
            sample.current_count_change = this.current_count_change;
            this.last_subscription_handle.FromNative (sample.last_subscription_handle, false);
        }

        /// <summary>
        /// Counters start at zero. The allocation flags are passed on to the handle, which is the
        /// only field that may allocate.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            total_count = 0;
            total_count_change = 0;
            current_count = 0;
            current_count_peak = 0;
            current_count_change = 0;
            this.last_subscription_handle.Initialize (allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Reverse of FromNative. It must stay field-for-field symmetric with it so that a sample
        /// survives a round trip unchanged.
        /// </summary>
        public void ToNative(PublicationMatchedStatus sample, bool keysOnly = false)
        {
            this.total_count = sample.total_count;
            this.total_count_change = sample.total_count_change;
            this.current_count = sample.current_count;
            this.current_count_peak = sample.current_count_peak;
            this.current_count_change = sample.current_count_change;
            this.last_subscription_handle.ToNative (sample.last_subscription_handle, false);
        }
    }

    /// <summary>
    /// Plugin that registers the publication-matched record. Its appendable extensibility lets
    /// later members be added at the end.
    /// </summary>
    internal class PublicationMatchedStatusPlugin : InterpretedTypePlugin<PublicationMatchedStatus, PublicationMatchedStatusUnmanaged>
    {
        internal PublicationMatchedStatusPlugin()
            : base("global::DDSMonitoring.PublicationMatchedStatus", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// The handle member uses the instance handle type from its own support class. Appending
        /// new members is the only change that keeps peers compatible, because reordering breaks
        /// them.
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
                    new StructMember("last_subscription_handle", InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                };

            return typeSupportFactory.CreateTypeWithAccessInfo<PublicationMatchedStatusUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::PublicationMatchedStatus").AddMembers(structMembers));
        }
    }
}
