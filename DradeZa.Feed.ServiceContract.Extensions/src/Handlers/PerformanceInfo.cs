/*
 * Formats a Performance as its tournament node's display name and the count of its competitor
 * performances, separated by ': '. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class PerformanceInfo : IAdditionalInfo<Performance>
    {
        private readonly IAdditionalInfoRepository _repository;

        public PerformanceInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Performance message)
        {
            if (message == null)
            {
                return null;
            }
            // Falls back to the raw id when there is no repository or the lookup yields null. For
            // example, an unresolved node T1 with a null CompetitorPerformances list gives "T1:
            // 0".
            var displayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var value = $"{displayName}: {message.CompetitorPerformances?.Count ?? 0}";

            return value;
        }
    }
}
