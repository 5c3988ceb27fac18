/*
 * Holds only the ParticipantRoleId key of a ParticipantRole. The copying constructor and
 * ToTransport move that one field in each direction, and both implicit operators route through
 * them.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class ParticipantRoleKeyFilter: ITransportTypeFilter<ParticipantRole>
    {
        [Key]
        [Bound(40)]
        public string ParticipantRoleId { get; set; } = string.Empty;


        public ParticipantRoleKeyFilter() { }

        public ParticipantRoleKeyFilter(ParticipantRole transport)
        {
            ParticipantRoleId = transport.ParticipantRoleId;
        }


        /// <summary>
        /// Builds a new ParticipantRole with only the key set, so every other member keeps the
        /// default of a new instance rather than any value from the role the filter was made from.
        /// </summary>
        public ParticipantRole ToTransport()
        {
            ParticipantRole transport = new ParticipantRole();
            transport.ParticipantRoleId = ParticipantRoleId;
            return transport;
        }

        public static implicit operator ParticipantRole (ParticipantRoleKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator ParticipantRoleKeyFilter (ParticipantRole transport)
        {
            return new ParticipantRoleKeyFilter(transport);
        }

    }
}
