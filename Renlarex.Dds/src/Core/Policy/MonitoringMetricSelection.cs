/*
 * Describes one metric selection: a resource selection string plus lists of enabled and disabled
 * metric selection strings. The lists are immutable, built from the builder's immutable-list
 * builders or read from native string sequences through CStringSeq. ToNative writes them back the
 * same way. Static delegates wrap the element conversions, so a sequence of these selections, such
 * as MonitoringTelemetryData.Metrics, can convert element by element. Default is built once by
 * initializing a native struct, converting it and finalizing it.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringMetricSelection : IEquatable<MonitoringMetricSelection>
    {
        public string ResourceSelection { get; }
        /// <summary>
        /// Order matters: Equals compares the lists with SequenceEqual, so the same strings in a
        /// different order count as different.
        /// </summary>
        public ImmutableList<string> EnabledMetricsSelection { get; }
        public ImmutableList<string> DisabledMetricsSelection { get; }

        internal MonitoringMetricSelection(
            MonitoringMetricSelectionBuilder data)
        {
            this.ResourceSelection = data.ResourceSelection;
            // ToImmutable snapshots the builder's list, so the new instance holds an immutable
            // list.
            this.EnabledMetricsSelection = data.EnabledMetricsSelection.ToImmutable();
            this.DisabledMetricsSelection = data.DisabledMetricsSelection.ToImmutable();
        }

        /// <summary>
        /// @internal Conversion Constructor
        /// </summary>
        internal MonitoringMetricSelection(
            ref NativeInterface.Generated.DDS_MonitoringMetricSelection native)
        {
            this.ResourceSelection =
                StringHelper.FromNative(native.resource_selection);

            // CStringSeq reads the native sequence into managed strings, which are then fixed in
            // an immutable list.
            this.EnabledMetricsSelection =
                CStringSeq.FromNative(ref native.enabled_metrics_selection).ToImmutableList();

            this.DisabledMetricsSelection =
                CStringSeq.FromNative(ref native.disabled_metrics_selection).ToImmutableList();
        }

        /// <summary>
        /// Creates a default instance of native MonitoringMetricSelection
        /// </summary>
        private static MonitoringMetricSelection CreateDefault()
        {
            NativeInterface.Generated.DDS_MonitoringMetricSelection native;
            // The native struct must be initialized before the converting constructor reads it.
            NativeInterface.Generated.DDS_MonitoringMetricSelection.initialize(
                out native);
            // finally runs finalize whether or not the conversion throws, so every initialize is
            // matched by a finalize.
            try
            {
                return new MonitoringMetricSelection(
                    ref native);
            }
            finally
            {
                NativeInterface.Generated.DDS_MonitoringMetricSelection.finalize(
                    ref native);
            }
        }
        /// <summary>
        /// Unlike the sibling settings types, this default is computed once, when the property is
        /// first initialized, and the same instance is returned each time.
        /// </summary>
        public static MonitoringMetricSelection Default { get; } = CreateDefault();

        public MonitoringMetricSelection With(
        Action<MonitoringMetricSelectionBuilder> build)
        {
            // The builder copies this instance's values, the delegate edits them, and Build
            // returns the new selection.
            var data = new MonitoringMetricSelectionBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringMetricSelection native)
        {
            StringHelper.ToNative(
                ResourceSelection,
                ref native.resource_selection);

            // CStringSeq writes each list into its native string sequence, in list order.
            CStringSeq.ToNative(
                this.EnabledMetricsSelection,
                ref native.enabled_metrics_selection);

            CStringSeq.ToNative(
                this.DisabledMetricsSelection,
                ref native.disabled_metrics_selection);
        }

        public override bool Equals(object other) =>
            this.Equals(other as MonitoringMetricSelection);

        public bool Equals(MonitoringMetricSelection other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Lists compare element by element in order. A.Equals(B) is true only if the resource
            // strings match and both lists match in length and contents.
            return
                this.ResourceSelection == other.ResourceSelection &&
                this.EnabledMetricsSelection.SequenceEqual(other.EnabledMetricsSelection) &&
                this.DisabledMetricsSelection.SequenceEqual(other.DisabledMetricsSelection);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.ResourceSelection);
            // Hashes only the list counts, not their contents. This stays consistent with
            // SequenceEqual: equal lists have equal counts. Selections with lists ["a"] and ["b"]
            // and the same resource hash alike but compare unequal.
            hash.Add(this.EnabledMetricsSelection.Count);
            hash.Add(this.DisabledMetricsSelection.Count);
            return hash.ToHashCode();
        }

        internal static MonitoringMetricSelection FromNative(
            ref NativeInterface.Generated.DDS_MonitoringMetricSelection native) =>
                new MonitoringMetricSelection(ref native);

        /// <summary>
        /// Cached delegate for NativeSeqExtensions, which uses it in MonitoringTelemetryData to
        /// convert each native element of its metrics sequence.
        /// </summary>
        internal static readonly NativeInterface.Helpers.FromNativeDelegate
            <MonitoringMetricSelection, NativeInterface.Generated.DDS_MonitoringMetricSelection>
                FromNativeDelegate = FromNative;

        /// <summary>
        /// Static form of the instance ToNative, shaped to fit ToNativeDelegate.
        /// </summary>
        internal static void ToNative(
            MonitoringMetricSelection managed,
            ref NativeInterface.Generated.DDS_MonitoringMetricSelection native) =>
                managed.ToNative(ref native);

        /// <summary>
        /// Cached delegate passed to NativeSeqExtensions.ToNative when MonitoringTelemetryData
        /// writes its Metrics list to native.
        /// </summary>
        internal static readonly NativeInterface.Helpers.ToNativeDelegate
            <MonitoringMetricSelection, NativeInterface.Generated.DDS_MonitoringMetricSelection>
                ToNativeDelegate = ToNative;
    }
}
