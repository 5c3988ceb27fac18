/*
 * Formats a PerformanceSnapshot as its tournament node's display name, then ': ' and the
 * snapshot's own id, which is shown raw. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class PerformanceSnapshotInfo : IAdditionalInfo<PerformanceSnapshot>
    {
        private readonly IAdditionalInfoRepository _repository;

        public PerformanceSnapshotInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(PerformanceSnapshot message)
        {
            if (message == null)
            {
                return null;
            }
            // Uses the raw node id when there is no repository or the lookup yields null, so the
            // node still appears.
            var displayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // Node name N and snapshot id S give "N: S". A null snapshot id leaves "N: ".
            var value = $"{displayName}: {message.PerformanceSnapshotId}";

            return value;
        }
    }
}
