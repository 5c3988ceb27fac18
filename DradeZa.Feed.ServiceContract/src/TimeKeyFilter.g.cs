using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class TimeKeyFilter : ITransportTypeFilter<Time>
    {
        [Omg.Types.Key] public int ItemId {get; set;}
        [Omg.Types.Key, Omg.Types.Bound(80)] public string TournamentNodeId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(40)] public string ParticipantId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(20)] public string TypeId {get; set;} = string.Empty;
    
        public TimeKeyFilter()
        {
        }
    
        public TimeKeyFilter(Time transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
            ParticipantId = transport.ParticipantId;
            ItemId = transport.ItemId;
            TypeId = transport.TypeId;
        }
        
        public Time ToTransport()
        {
            var result = new Time();
            result.TournamentNodeId = TournamentNodeId;
            result.ParticipantId = ParticipantId;
            result.ItemId = ItemId;
            result.TypeId = TypeId;
        
            return result;
        }
        
        public static implicit operator Time(TimeKeyFilter filter)
        {
            return filter.ToTransport();
        }
        
        public static implicit operator TimeKeyFilter(Time transport)
        {
            return new TimeKeyFilter(transport);
        }
    }
}
