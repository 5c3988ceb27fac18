/*
 * Gathers the couple, team and synchronized team competitors of a competition setting, turns each
 * into a feed team record with an ID from GetCompetitorId and names from the print, television and
 * scoreboard name generators, and publishes them all in one bulk call. Each name passes through
 * GetUtf8StartString with a limit of 80 for name and long name and 40 for short name.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportTeams : TransportStateInfoBase, ITransportTeams
{
    public void PublishAllTeams(CompetitionSetting competitionSetting)
    {
        // Competitors are taken from the keys of the three accreditation collections in this fixed
        // order: couples, teams, then synchronized teams. A competitor keyed in more than one
        // collection is added once for each.
        var allCompetitors = new List<Competitor>();
        allCompetitors.AddRange(competitionSetting.CoupleAccreditations.Select(x => x.Key).ToList());
        allCompetitors.AddRange(competitionSetting.TeamAccreditations.Select(x => x.Key).ToList());
        allCompetitors.AddRange(competitionSetting.SynchronizedTeamAccreditations.Select(x => x.Key).ToList());

        var teams = new List<DradeZa.Feed.ServiceContract.Team>();
        foreach (var competitor in allCompetitors)
        {
            var competitorId = GetCompetitorId(competitionSetting, competitor);

            // The top-level Name and PrintName hold the same print-generator values. TeamType
            // checks the domain Team, not the feed contract Team: a Team gives "ORG", a
            // SynchronizedTeam "CUSTOM", and anything else, such as a couple, "CPLW".
            var team = new DradeZa.Feed.ServiceContract.Team()
            {
                TeamId = competitorId,
                IsCurrent = true,
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName()
                {
                    Name = GetUtf8StartString(PrintNamesGenerator.GetNameLongFrom(competitor), 80),
                    LongName = GetUtf8StartString(PrintNamesGenerator.GetNameLongFrom(competitor), 80),
                    ShortName = GetUtf8StartString(PrintNamesGenerator.GetNameShortFrom(competitor), 40),
                },
                FormattedName = new DradeZa.Feed.ServiceContract.BaseNamesList()
                {
                    TVName = new DradeZa.Feed.ServiceContract.BaseFormattedName()
                    {
                        Name = GetUtf8StartString(TelevisionNamesGenerator.GetNameShortFrom(competitor), 80),
                        LongName = GetUtf8StartString(TelevisionNamesGenerator.GetNameLongFrom(competitor), 80),
                        ShortName = GetUtf8StartString(TelevisionNamesGenerator.GetTeamNameFrom(competitor), 40),
                    },
                    PrintName = new DradeZa.Feed.ServiceContract.BaseFormattedName()
                    {
                        Name = GetUtf8StartString(PrintNamesGenerator.GetNameLongFrom(competitor), 80),
                        LongName = GetUtf8StartString(PrintNamesGenerator.GetNameLongFrom(competitor), 80),
                        ShortName = GetUtf8StartString(PrintNamesGenerator.GetNameShortFrom(competitor), 40),
                    },
                    SCBName = new DradeZa.Feed.ServiceContract.BaseFormattedName()
                    {
                        Name = GetUtf8StartString(ScoreboardNamesGenerator.GetNameMediumFrom(competitor), 80),
                        LongName = GetUtf8StartString(ScoreboardNamesGenerator.GetNameLongFrom(competitor), 80),
                        ShortName = GetUtf8StartString(ScoreboardNamesGenerator.GetNameShortFrom(competitor), 40),
                    }
                },
                TeamType = competitor is Team ? "ORG" : competitor is SynchronizedTeam ? "CUSTOM" : "CPLW"
            };
            teams.Add(team);
        }

        // Records are sent together only after every competitor is built, so an empty setting
        // passes an empty list.
        BusWrapper.BulkUpdateAndRemove(teams);
    }
}
