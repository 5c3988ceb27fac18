/*
 * Resets a competition's generated results so it can be scored again. It empties the setting's ODF
 * and PDF message lists, clears each team's legacy rank for team events, has CategoryClearer reset
 * every category, and finally drops cached ODF version numbers. Both injected services must be set
 * before ClearCompetition runs.
 */
using MelbeVex.CompetitionManagement.Services.Category;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class CompetitionClearer : ICompetitionClearer
{
    public ICategoryClearer CategoryClearer { get; set; }
    public IRunSegmentCache RunSegmentCache { get; set; }

    public void ClearCompetition(CompetitionEvent competition)
    {
        competition.CompetitionSetting.OdfMessages.Clear();
        competition.CompetitionSetting.PdfMessages.Clear();
        if (competition.IsTeamCompetition)
        {
            // Teams are taken from the keys of the accreditation map, so a team without an
            // accreditation entry keeps its rank.
            foreach (var team in competition.CompetitionSetting.TeamAccreditations.Keys)
            {
                team.TeamRankLegacy = null;
            }
        }

        foreach (var category in competition.Categories)
        {
            CategoryClearer.ClearCategory(category);
        }
        RunSegmentCache.ClearOdfVersionNumbers();
    }
}
