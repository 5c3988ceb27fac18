/*
 * Groups one notification's sample info, built-in participant data and serialized manager metadata
 * so they can be handled as a single item.
 */
using Renlarex.Dds.Core;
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
