/*
 * Mutable counterpart of MonitoringMetricSelection: a resource selection string plus lists of
 * enabled and disabled metric names. Build passes this builder to the MonitoringMetricSelection
 * constructor.
 */
using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringMetricSelectionBuilder
    {
        public MonitoringMetricSelectionBuilder(
            MonitoringMetricSelection data)
        {
            ResourceSelection = data.ResourceSelection;
            // ToBuilder gives editable lists seeded from the immutable lists in data; adding or
            // removing names here leaves the lists in data unchanged.
            EnabledMetricsSelection =
                data.EnabledMetricsSelection.ToBuilder();
            DisabledMetricsSelection =
                data.DisabledMetricsSelection.ToBuilder();
        }

        internal MonitoringMetricSelectionBuilder()
        {
        }
        
        public string ResourceSelection { get; set; }

        public ImmutableList<string>.Builder EnabledMetricsSelection { get; set; }

        public ImmutableList<string>.Builder DisabledMetricsSelection { get; set; }

        public MonitoringMetricSelection Build()
            => new MonitoringMetricSelection(this);
    }
}
