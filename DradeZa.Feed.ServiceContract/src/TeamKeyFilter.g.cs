using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class TeamKeyFilter : ITransportTypeFilter<Team>
    {
        [Omg.Types.Key, Omg.Types.Bound(40)] public string TeamId {get; set;} = string.Empty;
    
        public TeamKeyFilter()
        {
        }
    
        public TeamKeyFilter(Team transport)
        {
            TeamId = transport.TeamId;
        }
        
        public Team ToTransport()
        {
            var result = new Team();
            result.TeamId = TeamId;
        
            return result;
        }
        
        public static implicit operator Team(TeamKeyFilter filter)
        {
            return filter.ToTransport();
        }
        
        public static implicit operator TeamKeyFilter(Team transport)
        {
            return new TeamKeyFilter(transport);
        }
    }
}
