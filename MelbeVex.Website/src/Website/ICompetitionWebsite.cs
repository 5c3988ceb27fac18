/*
 * Assembles the team standings model for a team competition event, and asynchronously builds the
 * team competition page from its id.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Website.Models;
using System.Threading.Tasks;

namespace MelbeVex.Website.Website;

public interface ICompetitionWebsite
{
    TeamStandingModel BuildTeamStandingsModel(CompetitionEvent teamCompetitionEvent);
    Task<WebsiteResult> CreateCompetitionWebsite(int teamCompetitionId);
}
