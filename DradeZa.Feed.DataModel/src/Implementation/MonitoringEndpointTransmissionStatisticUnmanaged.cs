/*
 * Keeps the four transmission-time statistics as plain native values and copies them to and from
 * MonitoringEndpointTransmissionStatistic field by field. MonitoringEndpointUsedTopicUnmanaged
 * names this struct as a type argument when it destroys, reads or writes its optional
 * TransmissionStatistic wrapper.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointTransmissionStatistic

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct MonitoringEndpointTransmissionStatisticUnmanaged : INativeTopicType<MonitoringEndpointTransmissionStatistic>
    {
        long TransmissionTimeMin;
        long TransmissionTimeMax;
        long TransmissionTimeMedian;
        float TransmissionTimeAvg;



        /// <summary>
        /// Empty since none of the fields hold native memory.
        /// </summary>
        public void Destroy (bool optionalsOnly)
        {
        }

        /// <summary>
        /// keysOnly has no effect here because the type has no key members, so all four values are
        /// always copied.
        /// </summary>
        public void FromNative (MonitoringEndpointTransmissionStatistic sample, bool keysOnly = false)
        {
            sample.TransmissionTimeMin = TransmissionTimeMin;
            sample.TransmissionTimeMax = TransmissionTimeMax;
            sample.TransmissionTimeMedian = TransmissionTimeMedian;
            sample.TransmissionTimeAvg = TransmissionTimeAvg;
        }


        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            // The three long statistics start at zero and the average starts at 0.0f.
            TransmissionTimeMin = 0;
            TransmissionTimeMax = 0;
            TransmissionTimeMedian = 0;
            TransmissionTimeAvg = 0.0f;
        }

        public void ToNative (MonitoringEndpointTransmissionStatistic sample, bool keysOnly = false)
        {
            TransmissionTimeMin = sample.TransmissionTimeMin;
            TransmissionTimeMax = sample.TransmissionTimeMax;
            TransmissionTimeMedian = sample.TransmissionTimeMedian;
            TransmissionTimeAvg = sample.TransmissionTimeAvg;
        }
    }
}
