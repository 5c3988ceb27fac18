/*
 * Builds one flat list of organization records from every accredited person, couple, team and
 * synchronized team in a competition setting, then sends it to the bus in a single bulk update.
 * Clubs come from persons, teams and synchronized teams for any competition type. Universities are
 * added only when the type is WinterUniversiade. The two private builders shape each record: they
 * cut names with the inherited GetUtf8StartString and take ids from GetClubId or GetUniversityId.
 * The list itself is not deduplicated, so a club shared by several entrants is added once per
 * entrant.
 */
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportOrganizations : TransportStateInfoBase, ITransportOrganizations
{
    public void PublishAllOrganizations(CompetitionSetting competitionSetting)
    {
        // Collects records from all four sources in order: persons, then couples, then teams, then
        // synchronized teams.
        var organizations = new List<Organization>();
        // Only each entry's Key is used. These Select queries are deferred and are enumerated
        // once, by the loops and AddRange below.
        var persons = competitionSetting.PersonAccreditations.Select(x => x.Key);
        var couples = competitionSetting.CoupleAccreditations.Select(x => x.Key);
        var teams = competitionSetting.TeamAccreditations.Select(x => x.Key);
        var synchronizedTeams = competitionSetting.SynchronizedTeamAccreditations.Select(x => x.Key);

        foreach (var person in persons)
        {
            // Universities are only published for the WinterUniversiade competition type; clubs
            // are published for every type.
            if ((person is not null) && (competitionSetting.CompetitionType == CompetitionType.WinterUniversiade) && (person.Single?.University is not null))
            {
                var university = person.Single.University;
                var universityTransport = GetUniversityTransport(university);
                organizations.Add(universityTransport);
            }
            // The club check is independent of the university check, so one person can add two
            // records: a university and a club.
            if (person?.Club is not null)
            {
                var club = person.Club;
                var clubTransport = GetClubTransport(club.Name, club.ShortName);
                organizations.Add(clubTransport);
            }
        }

        // Couples contribute only their university, never a club, and only for
        // WinterUniversiade; a null couple is skipped by the null-conditional check.
        organizations.AddRange(couples.Where(couple => competitionSetting.CompetitionType == CompetitionType.WinterUniversiade)
                                      .Where(couple => couple?.University is not null)
                                      .Select(couple => couple.University)
                                      .Select(university => GetUniversityTransport(university)));

        // Teams follow the same rules as persons, except that the university is read from the team
        // itself rather than through Single.
        foreach (var team in teams)
        {
            if ((team is not null) && (competitionSetting.CompetitionType == CompetitionType.WinterUniversiade) && (team.University is not null))
            {
                var university = team.University;
                var universityTransport = GetUniversityTransport(university);
                organizations.Add(universityTransport);
            }
            if (team?.Club is not null)
            {
                var club = team.Club;
                var clubTransport = GetClubTransport(club.Name, club.ShortName);
                organizations.Add(clubTransport);
            }
        }

        // Synchronized teams repeat the team rules unchanged.
        foreach (var synchronizedTeam in synchronizedTeams)
        {
            if ((synchronizedTeam is not null) && (competitionSetting.CompetitionType == CompetitionType.WinterUniversiade) && (synchronizedTeam.University is not null))
            {
                var university = synchronizedTeam.University;
                var universityTransport = GetUniversityTransport(university);
                organizations.Add(universityTransport);
            }
            if (synchronizedTeam?.Club is not null)
            {
                var club = synchronizedTeam.Club;
                var clubTransport = GetClubTransport(club.Name, club.ShortName);
                organizations.Add(clubTransport);
            }
        }

        // Sent only after all four sources are collected; a setting with no qualifying entrants
        // sends an empty list.
        BusWrapper.BulkUpdate(organizations);
    }

    /// <summary>
    /// Club records use type OTHERAFFILIATION and take their id from the full name alone. Name and
    /// LongName both get the first 80 of the full name; ShortName gets the first 40 of the short
    /// name.
    /// </summary>
    private Organization GetClubTransport(string clubName, string clubShortName) => new()
    {
        Type = OrganizationTypeKind.OTHERAFFILIATION,
        OrganizationId = GetClubId(clubName),
        Name = new BaseFormattedName
        {
            Name = GetUtf8StartString(clubName, 80),
            LongName = GetUtf8StartString(clubName, 80),
            ShortName = GetUtf8StartString(clubShortName, 40)
        }
    };

    /// <summary>
    /// Unlike the club builder, this takes the whole University and adds City and the nation's NOC
    /// code. CountryId stays null when Nation is null.
    /// </summary>
    private Organization GetUniversityTransport(University university)
    {
        var universityName = university.Name;
        return new Organization
        {
            Type = OrganizationTypeKind.UNIVERSITY,
            OrganizationId = GetUniversityId(universityName),
            Name = new BaseFormattedName
            {
                Name = GetUtf8StartString(universityName, 80),
                LongName = GetUtf8StartString(universityName, 80),
                ShortName = GetUtf8StartString(university.ShortName, 40)
            },
            City = university.City,
            CountryId = university.Nation?.NocCode
        };
    }
}
