/*
 * Holds ParticipantHeartbeat's only key member, Id, and converts in both directions. From a
 * heartbeat it copies Id; back to a heartbeat it creates a new instance with default values for
 * everything else. Implicit operators let a filter and a heartbeat stand for each other.
 */
using Omg.Types;
using DradeZa.Feed.DataModel;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class ParticipantHeartbeatKeyFilter : ITransportTypeFilter<ParticipantHeartbeat>
    {
        [Key]
        [Bound(128)]
        public string Id { get; set; } = string.Empty;

        public ParticipantHeartbeatKeyFilter() {}

        /// <summary>
        /// transport must not be null, because Id is read from it directly.
        /// </summary>
        public ParticipantHeartbeatKeyFilter(ParticipantHeartbeat transport)
        {
            Id = transport.Id;
        }

        /// <summary>
        /// LastSend stays empty and the time objects are new defaults; only Id comes from the
        /// filter.
        /// </summary>
        public ParticipantHeartbeat ToTransport()
        {
            var transport = new ParticipantHeartbeat();
            transport.Id = Id;
            return transport;
        }

        public static implicit operator ParticipantHeartbeat (ParticipantHeartbeatKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator ParticipantHeartbeatKeyFilter(ParticipantHeartbeat transport)
        {
            return new ParticipantHeartbeatKeyFilter(transport);
        }
    }
}
