/*
 * Holds the four autopurge delays of a ReaderDataLifecycle as editable properties. The public
 * constructor reads all four from an existing policy, and Build passes the builder itself to the
 * ReaderDataLifecycle constructor.
 */
using System.Collections.Immutable;
using DurationApi = Omg.Dds.Core.Duration;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class ReaderDataLifecycleBuilder
    {
        public ReaderDataLifecycleBuilder(ReaderDataLifecycle data)

        {
        this.AutopurgeNowriterSamplesDelay = data.AutopurgeNowriterSamplesDelay;
        this.AutopurgeDisposedSamplesDelay = data.AutopurgeDisposedSamplesDelay;
        this.AutopurgeDisposedInstancesDelay = data.AutopurgeDisposedInstancesDelay;
        this.AutopurgeNowriterInstancesDelay = data.AutopurgeNowriterInstancesDelay;
        }

        /// <summary>
        /// Leaves every delay at its type's default value, and only code in this assembly can start
        /// from this empty state.
        /// </summary>
        internal ReaderDataLifecycleBuilder()
        {
        }

        public DurationApi AutopurgeNowriterSamplesDelay { get; set; }

        public DurationApi AutopurgeDisposedSamplesDelay { get; set; }

        public DurationApi AutopurgeDisposedInstancesDelay { get; set; }

        public DurationApi AutopurgeNowriterInstancesDelay { get; set; }
        public ReaderDataLifecycle Build()
        {
            return new ReaderDataLifecycle(this) ;
        }
    }
}
