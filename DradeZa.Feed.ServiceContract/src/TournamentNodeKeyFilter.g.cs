using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class TournamentNodeKeyFilter : ITransportTypeFilter<TournamentNode>
    {
        [Omg.Types.Key, Omg.Types.Bound(80)] public string TournamentNodeId {get; set;} = string.Empty;
    
        public TournamentNodeKeyFilter()
        {
        }
    
        public TournamentNodeKeyFilter(TournamentNode transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
        }
        
        public TournamentNode ToTransport()
        {
            var result = new TournamentNode();
            result.TournamentNodeId = TournamentNodeId;
        
            return result;
        }
        
        public static implicit operator TournamentNode(TournamentNodeKeyFilter filter)
        {
            return filter.ToTransport();
        }
        
        public static implicit operator TournamentNodeKeyFilter(TournamentNode transport)
        {
            return new TournamentNodeKeyFilter(transport);
        }
    }
}
