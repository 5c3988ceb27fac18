/*
 * Carries just the key of a Participant and converts to and from the full transport type, either
 * explicitly or through implicit casts, so a filter can be passed wherever a Participant is
 * expected and back again.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class ParticipantKeyFilter: ITransportTypeFilter<Participant>
    {
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;


        public ParticipantKeyFilter() { }

        /// <summary>
        /// A null transport throws NullReferenceException here, and the implicit cast from a null
        /// Participant fails the same way because it calls this constructor.
        /// </summary>
        public ParticipantKeyFilter(Participant transport)
        {
            ParticipantId = transport.ParticipantId;
        }


        public Participant ToTransport()
        {
            Participant transport = new Participant();
            transport.ParticipantId = ParticipantId;
            return transport;
        }

        public static implicit operator Participant (ParticipantKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator ParticipantKeyFilter (Participant transport)
        {
            return new ParticipantKeyFilter(transport);
        }

    }
}
