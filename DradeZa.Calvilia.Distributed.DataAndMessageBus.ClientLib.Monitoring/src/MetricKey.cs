/*
 * Adds a metric name to the label set to make a key for one metric of one entity. Equality and
 * hashing cover all seven properties.
 */
using System;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    internal class MetricKey : LabelsInfo, IEquatable<MetricKey>
    {
        public string MetricName { get; set; }
        
        public bool Equals(MetricKey other)
        {
            if (other == null)
            {
                return false;
            }

            // Two keys with the same labels but different metric names, such as two metrics for
            // one topic, are different keys. Strings are compared ordinally.
            return string.Equals(MetricName, other.MetricName, StringComparison.Ordinal)
                   && string.Equals(BusMonitoringHandle, other.BusMonitoringHandle, StringComparison.Ordinal)
                   && string.Equals(BusManagerName, other.BusManagerName, StringComparison.Ordinal)
                   && Equals(BusDomainId, other.BusDomainId)
                   && string.Equals(EntityMonitoringHandle, other.EntityMonitoringHandle, StringComparison.Ordinal)
                   && EntityKind == other.EntityKind
                   && string.Equals(TopicName, other.TopicName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MetricKey);
        }

        /// <summary>
        /// MetricName is hashed together with the six labels, so keys that are equal also hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(MetricName, BusMonitoringHandle, BusManagerName, EntityMonitoringHandle, BusDomainId, EntityKind, TopicName);
        }
    }
}
