/*
 * Maps the four-part key of a RaceInfo (ItemId, TournamentNodeId, ParticipantId and TypeId) into a
 * filter and back; the copying constructor and ToTransport move the same four members, and the
 * implicit operators route through them, so a round trip keeps the whole key.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class RaceInfoKeyFilter : ITransportTypeFilter<RaceInfo>
    {
        /// <summary>
        /// Unlike the three string keys, ItemId carries no Bound attribute, and it is 0 in a filter
        /// built with the parameterless constructor.
        /// </summary>
        [Omg.Types.Key]
        public int ItemId { get; set; }

        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;
        
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;
        
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string TypeId { get; set; } = string.Empty;
        

        public RaceInfoKeyFilter()
        {
        }

        public RaceInfoKeyFilter(RaceInfo transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
            ParticipantId = transport.ParticipantId;
            TypeId = transport.TypeId;
            ItemId = transport.ItemId;
        }

        public RaceInfo ToTransport()
        {
            // For example, a filter with ItemId 7 yields a RaceInfo with ItemId 7 and the same
            // three strings, and non-key members are left at their defaults.
            return new RaceInfo()
            {
                TournamentNodeId = TournamentNodeId,
                ParticipantId = ParticipantId,
                TypeId = TypeId,
                ItemId = ItemId,
            };
        }

        public static implicit operator RaceInfo(RaceInfoKeyFilter filter) => filter.ToTransport();
        public static implicit operator RaceInfoKeyFilter(RaceInfo transport) => new RaceInfoKeyFilter(transport);
    }
}
