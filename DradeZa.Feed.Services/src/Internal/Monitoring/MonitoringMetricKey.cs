/*
 * Identifies one metric for a participant, process, host and topic. It compares all six strings
 * ordinally, so it can serve as a dictionary or set key.
 */
using System;

namespace DradeZa.Feed.Services.Internal.Monitoring;

internal class MonitoringMetricKey : IEquatable<MonitoringMetricKey>
{
    public string MetricName { get; set; }
    public string ParticipantId { get; set; }
    public string ParticipantName { get; set; }
    public string ProcessName { get; set; }
    public string HostName { get; set; }
    public string TopicName { get; set; }

    public bool Equals(MonitoringMetricKey other)
    {
        if (other == null)
        {
            return false;
        }

        return string.Equals(MetricName, other.MetricName, StringComparison.Ordinal)
               && string.Equals(ParticipantId, other.ParticipantId, StringComparison.Ordinal)
               && string.Equals(ParticipantName, other.ParticipantName, StringComparison.Ordinal)
               && string.Equals(ProcessName, other.ProcessName)
               && string.Equals(HostName, other.HostName, StringComparison.Ordinal)
               && string.Equals(TopicName, other.TopicName, StringComparison.Ordinal);
    }

    public override bool Equals(object? obj)
    {
        // Any object that is not a MonitoringMetricKey, including null, compares unequal.
        return Equals(obj as MonitoringMetricKey);
    }

    public override int GetHashCode()
    {
        // Hashes the same six properties that Equals compares, so equal keys share a hash. The
        // properties are settable, so changing one after the key is stored in a hash container
        // changes its hash.
        return HashCode.Combine(MetricName, ParticipantId, ParticipantName, ProcessName, HostName, TopicName);
    }
}
