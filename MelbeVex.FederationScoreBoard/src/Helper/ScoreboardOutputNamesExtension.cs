using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.FederationScoreBoard.Helper
{
    /// <summary>
    /// The invalid result marks in the scoreboard's wording.
    /// </summary>
    public static class ScoreboardOutputNamesExtension
    {
        public static string GetInvalidResultMarkName(this IOutputNames outputNames, PerformanceStatus? status)
        {
            return outputNames.GetInvalidResultMarkName(status, OutputDescriptionType.Scb);
        }
    }
}
