/*
 * Holds the four message-rate statistics as plain native values and copies them to and from the
 * managed MonitoringEndpointBusStatistics object one field at a time. There are no strings,
 * optional or nested members, so nothing needs allocating or freeing.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatistics

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointBusStatisticsUnmanaged : INativeTopicType<MonitoringEndpointBusStatistics>
    {
        long MessagesPerSecMin;
        long MessagesPerSecMax;
        long MessagesPerSecMedian;
        float MessagesPerSecAvg;



        /// <summary>
        /// Empty because every field is a plain value with no native memory behind it.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
        }

        /// <summary>
        /// keysOnly is ignored because this type has no key members, so all four values are always
        /// copied.
        /// </summary>
        public void FromNative (MonitoringEndpointBusStatistics sample, bool keysOnly = false)
        {
            sample.MessagesPerSecMin = MessagesPerSecMin;
            sample.MessagesPerSecMax = MessagesPerSecMax;
            sample.MessagesPerSecMedian = MessagesPerSecMedian;
            sample.MessagesPerSecAvg = MessagesPerSecAvg;
        }


        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            // Counts start at zero and the float average starts at 0.0f, whatever the allocation
            // flags say.
            MessagesPerSecMin = 0;
            MessagesPerSecMax = 0;
            MessagesPerSecMedian = 0;
            MessagesPerSecAvg = 0.0f;
        }

        public void ToNative (MonitoringEndpointBusStatistics sample, bool keysOnly = false)
        {
            MessagesPerSecMin = sample.MessagesPerSecMin;
            MessagesPerSecMax = sample.MessagesPerSecMax;
            MessagesPerSecMedian = sample.MessagesPerSecMedian;
            MessagesPerSecAvg = sample.MessagesPerSecAvg;
        }
    }
}
