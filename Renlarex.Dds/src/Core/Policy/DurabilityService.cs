/*
 * Holds one immutable set of durability-service settings: a cleanup delay, a history kind and
 * depth, and three sample and instance limits. It converts that set to and from the native
 * DDS_DurabilityServiceQosPolicy struct. Instances come from a builder, from a native struct, or
 * from Default, which reads the value held by the default topic QoS. With starts a builder from
 * the current instance, lets the caller change it and returns a new object, leaving the original
 * untouched. Equality and hashing cover the same six values, so instances with equal settings
 * compare equal and hash alike.
 */
using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DurabilityService : IEquatable<DurabilityService>
    {
        ///////////////////////////////////////////////////////////////////////
        // Public
        ///////////////////////////////////////////////////////////////////////

        /// <inheritdoc/>
        public static DurabilityService Default
        {
            // The getter is evaluated on every access and is not cached, so it returns whatever
            // the default topic QoS holds at that moment.
            get
            {
                return Topics.TopicQos.Default.DurabilityService;
            }
        }

        public Duration ServiceCleanupDelay { get; }

        public HistoryKind HistoryKind { get; }

        public int HistoryDepth { get; }

        public int MaxSamples { get; }

        public int MaxInstances { get; }

        public int MaxSamplesPerInstance { get; }

        /// <inheritdoc/>
        public DurabilityService With(Action<DurabilityServiceBuilder> build)
        {
            // Because the builder is seeded from this instance, the callback only needs to set the
            // values it wants to change.
            DurabilityServiceBuilder builder =
                new DurabilityServiceBuilder(this);
            build(builder);
            return builder.Build();
        }

        ///////////////////////////////////////////////////////////////////////
        // Internal
        ///////////////////////////////////////////////////////////////////////

        internal DurabilityService(DurabilityServiceBuilder data)
        {
            // The builder's values are copied as they are; this constructor applies no range
            // checks.
            ServiceCleanupDelay = data.ServiceCleanupDelay;
            HistoryKind = data.HistoryKind;
            HistoryDepth = data.HistoryDepth;
            MaxSamples = data.MaxSamples;
            MaxInstances = data.MaxInstances;
            MaxSamplesPerInstance = data.MaxSamplesPerInstance;
        }

        internal DurabilityService(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityServiceQosPolicy native)
        {
            // The cleanup delay is converted through GlobalHelpers, while the other fields are
            // copied directly.
            ServiceCleanupDelay =
                NativeInterface.Helpers.GlobalHelpers.FromNative(
                    native.service_cleanup_delay);
            // This cast depends on the numeric values of HistoryKind matching those of the native
            // history kind one to one.
            HistoryKind = (HistoryKind)native.history_kind;
            HistoryDepth = native.history_depth;
            MaxSamples = native.max_samples;
            MaxInstances = native.max_instances;
            MaxSamplesPerInstance = native.max_samples_per_instance;
        }


        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityServiceQosPolicy native)
        {
            // The delay is passed by ref, so the helper fills the native field in place, and the
            // other five fields follow.
            NativeInterface.Helpers.GlobalHelpers.ToNative(ServiceCleanupDelay,
                ref native.service_cleanup_delay);
            native.history_kind = (NativeInterface.Generated.DDS_HistoryQosPolicyKind)
                HistoryKind;
            native.history_depth = HistoryDepth;
            native.max_samples = MaxSamples;
            native.max_instances = MaxInstances;
            native.max_samples_per_instance = MaxSamplesPerInstance;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            // These are the same six values that Equals compares, which keeps equal instances on
            // equal hash codes.
            result.Add(ServiceCleanupDelay);
            result.Add(HistoryKind);
            result.Add(HistoryDepth);
            result.Add(MaxSamples);
            result.Add(MaxInstances);
            result.Add(MaxSamplesPerInstance);
            return result.ToHashCode();
        }

        /// <inheritdoc/>
        public override bool Equals(object other)
        {
            // For an object of any other type the as cast gives null, which the typed Equals turns
            // into false.
            return Equals(other as DurabilityService);
        }

        /// <inheritdoc/>
        public bool Equals(DurabilityService other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // ServiceCleanupDelay is compared with its own Equals, and the five remaining values
            // are compared with ==.
            return ServiceCleanupDelay.Equals(other.ServiceCleanupDelay)
                && HistoryKind == other.HistoryKind
                && HistoryDepth == other.HistoryDepth
                && MaxSamples == other.MaxSamples
                && MaxInstances == other.MaxInstances
                && MaxSamplesPerInstance == other.MaxSamplesPerInstance;
        }
    }
}
