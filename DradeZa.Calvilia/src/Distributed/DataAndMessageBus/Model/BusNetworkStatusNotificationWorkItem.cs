/*
 * Groups the sample info, the builtin participant data and the peer's serialized metadata into one
 * object, so they can be handled together as a single item.
 */
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class BusNetworkStatusNotificationWorkItem
    {
        public CalviliaSampleInfo SampleInfo { get; set; }
        public ParticipantBuiltinTopicData ParticipantData { get; set; }
        public SerializedBusNetworkManagerMetadata PeerMetada { get; set; }
    }
}
