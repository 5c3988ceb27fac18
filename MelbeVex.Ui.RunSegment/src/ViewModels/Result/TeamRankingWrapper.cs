/*
 * Extends RankingDetailTeam with rank text for display and a flag marking the current team.
 */
using System.Diagnostics.CodeAnalysis;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment.ViewModels.Result
{
    public class TeamRankingWrapper : RankingDetailTeam
    {
        public string DisplayRank { get; set; }

        public bool IsCurrent { get; set; }
    }
}
