using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class StatisticKeyFilter : ITransportTypeFilter<Statistic>
    {
        [Omg.Types.Key] public StatisticTypeIdKind TypeId {get; set;}
        [Omg.Types.Key, Omg.Types.Bound(80)] public string TournamentNodeId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(40)] public string TeamId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(20)] public string CategoryId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(20)] public string CodeId {get; set;} = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(20)] public string ModifierId {get; set;} = string.Empty;
    
        public StatisticKeyFilter()
        {
        }
    
        public StatisticKeyFilter(Statistic transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
            TeamId = transport.TeamId;
            CategoryId = transport.CategoryId;
            TypeId = transport.TypeId;
            CodeId = transport.CodeId;
            ModifierId = transport.ModifierId;
        }
        
        public Statistic ToTransport()
        {
            var result = new Statistic();
            result.TournamentNodeId = TournamentNodeId;
            result.TeamId = TeamId;
            result.CategoryId = CategoryId;
            result.TypeId = TypeId;
            result.CodeId = CodeId;
            result.ModifierId = ModifierId;
        
            return result;
        }
        
        public static implicit operator Statistic(StatisticKeyFilter filter)
        {
            return filter.ToTransport();
        }
        
        public static implicit operator StatisticKeyFilter(Statistic transport)
        {
            return new StatisticKeyFilter(transport);
        }
    }
}
