/*
 * Tracks one participant's use of one topic and the travel time of its received samples over a
 * rolling 60-second window. CalculateTransmissionTime records send-to-receive durations, and
 * GetTransmissionStatistic summarises the current window. Reset empties the window and moves the
 * cutoff to now, so earlier samples are ignored.
 */
using System;
using System.Linq;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointTopicEntry<T> : IMonitoringEndpointTopicEntry
    {
        private DateTime _startUpTime;

        private readonly IMonitoringEndpointStatisticsQueue<long> _travelTimeStatistics = new MonitoringEndpointStatisticsQueue<long>();

        public MonitoringEndpointTopicEntry(string participantId, string topicName)
        {
            Item = new MonitoringEndpointUsedTopic
            {
                ParticipantId = participantId,
                TopicName = topicName
            };

            _startUpTime = DateTime.UtcNow;

            _travelTimeStatistics.Initialize(60000);
        }

        public MonitoringEndpointUsedTopic Item { get; private set; }

        public bool Used { get; set; }

        public void CalculateTransmissionTime(ISampleInfoReader sampleInfoReader)
        {
            var sampleInfo = sampleInfoReader.GetSampleInfo();

            // Samples sent before this entry was created or last reset are skipped.
            if (sampleInfo.SendTime < _startUpTime)
            {
                return;
            }

            var receiveTime = sampleInfo.ReceiveTime;
            // Travel time in whole milliseconds, truncated by the cast: sent at 12.000 s and
            // received at 12.0257 s gives 25.
            _travelTimeStatistics.Enqueue((long)(receiveTime - sampleInfo.SendTime).TotalMilliseconds);
        }
        public MonitoringEndpointTransmissionStatistic GetTransmissionStatistic()
        {
            var statisticTimeFrame = _travelTimeStatistics.GetStatisticAsOf(DateTime.UtcNow);

            // The list comes back sorted ascending, so first and last are min and max; an empty
            // window gives 0 for each, and the count check keeps Average from throwing.
            return new MonitoringEndpointTransmissionStatistic
            {
                TransmissionTimeMin = statisticTimeFrame.FirstOrDefault(),
                TransmissionTimeMax = statisticTimeFrame.LastOrDefault(),
                TransmissionTimeMedian = statisticTimeFrame.GetMedian(),
                TransmissionTimeAvg = statisticTimeFrame.Count > 0 ? Convert.ToSingle(statisticTimeFrame.Average()) : Convert.ToSingle(0)
            };
        }

        public void Reset()
        {
            _travelTimeStatistics.Clear();

            _startUpTime = DateTime.UtcNow;

            Item = new MonitoringEndpointUsedTopic
            {
                ParticipantId = Item.ParticipantId,
                TopicName = Item.TopicName
            };
        }
    }
}
