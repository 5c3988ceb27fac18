/*
 * Internal per-topic monitoring record that computes a transmission time from sample info, returns
 * a nullable transmission statistic, can be reset, and carries its data-model item and a settable
 * usage flag.
 */
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IMonitoringEndpointTopicEntry
{
    void CalculateTransmissionTime(ISampleInfoReader sampleInfoReader);

    MonitoringEndpointTransmissionStatistic? GetTransmissionStatistic();

    void Reset();

    MonitoringEndpointUsedTopic Item { get; }

    bool Used { get; set; }
}
