using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Infrastructure;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of a <see cref="DurabilityService"/>.
    /// </summary>
    public sealed class DurabilityServiceBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public DurabilityServiceBuilder(DurabilityService data)
        {
            // All six fields are copied unchanged. No cross-check is made here, for example
            // between HistoryDepth and MaxSamplesPerInstance.
            ServiceCleanupDelay = data.ServiceCleanupDelay;
            HistoryKind = data.HistoryKind;
            HistoryDepth = data.HistoryDepth;
            MaxSamples = data.MaxSamples;
            MaxInstances = data.MaxInstances;
            MaxSamplesPerInstance = data.MaxSamplesPerInstance;
        }

        /// <summary>
        /// This constructor leaves ServiceCleanupDelay at the default Duration and all counts at 0.
        /// </summary>
        internal DurabilityServiceBuilder()
        {
        }

        // Immutable
        public Duration ServiceCleanupDelay { get; set; }

        // Immutable
        public HistoryKind HistoryKind { get; set; }

        // Immutable
        public int HistoryDepth { get; set; }

        // Immutable
        public int MaxSamples { get; set; }

        // Immutable
        public int MaxInstances { get; set; }

        // Immutable
        public int MaxSamplesPerInstance { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public DurabilityService Build()
        {
            // The new DurabilityService reads these fields at the moment of the call.
            return new DurabilityService(this);
        }
    }
}
