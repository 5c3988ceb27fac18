/*
 * Turns a competitor into a Participant record by double dispatch. GetParticipantTransport wraps
 * the competition setting in a ParticipantParameter and calls competitor.Accept, which routes to
 * the Visit overload for the concrete competitor type. A single is passed on as its person, with
 * RegistrationType.Person, to a three-argument GetParticipantTransport. Couples, teams and
 * synchronized teams all share GetParticipantTransportTeam, which builds an active TEAM
 * participant tagged with RegistrationType.Team.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;
using Team = MelbeVex.Infrastructure.DomainModel.Athletes.Team;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportParticipantBase : TransportStateInfoBase, ICompetitorVisitor<Participant, ParticipantParameter>
{
    public Participant Visit(Single single, ParticipantParameter parameter)
    {
        // Only the single's person is forwarded; the rest of the Single object is not used.
        return GetParticipantTransport(parameter.CompetitionSetting, single.Person, RegistrationType.Person);
    }

    public Participant Visit(Couple couple, ParticipantParameter parameter)
    {
        return GetParticipantTransportTeam(parameter.CompetitionSetting, couple, RegistrationType.Team);
    }

    public Participant Visit(Team team, ParticipantParameter parameter)
    {
        return GetParticipantTransportTeam(parameter.CompetitionSetting, team, RegistrationType.Team);
    }

    public Participant Visit(SynchronizedTeam synchronizedTeam, ParticipantParameter parameter)
    {
        return GetParticipantTransportTeam(parameter.CompetitionSetting, synchronizedTeam, RegistrationType.Team);
    }

    public Participant GetParticipantTransport(CompetitionSetting competitionSetting, Competitor competitor)
    {
        var parameter = new ParticipantParameter {CompetitionSetting = competitionSetting};
        return competitor.Accept(this, parameter);
    }

    /// <summary>
    /// Only a 17-character id yields a number: the two characters at index 15 and 16. For example,
    /// an id ending in "07" gives "07". Any other length gives "1".
    /// </summary>
    private static string GetNumberFromAccreditationId(string accreditationId)
    {
        if (accreditationId.Length != 17)
        {
            return 1.ToString();
        }

        return accreditationId.Substring(15, 2);
    }

    private Participant GetParticipantTransportTeam(CompetitionSetting competitionSetting, Competitor competitor, RegistrationType registrationType)
    {
        var participantId = GetParticipantId(competitionSetting, competitor);
        var foreignId = GetCompetitorId(competitionSetting, competitor);
        // The competitor id doubles as the accreditation id from which the number is cut.
        var accreditationId = foreignId;

        var number = GetNumberFromAccreditationId(accreditationId);

        var participantTransport = new Participant
        {
            ParticipantId = participantId,
            ForeignId = foreignId,
            Type = ParticipantTypeKind.TEAM,
            OrganizationId = competitor.GetNocCode(),
            Status = ParticipantStatusKind.ACTIVE,
            ParticipantRoleId = GetParticipantRoleId(competitionSetting, competitor),
            Number = number,
            FederationCode = competitor.GetFederationId()
        };
        // Stores the registration type as its enum name, for example "Team", as the first detail
        // extension.
        participantTransport.Details.Add(new BaseExtension { Value = registrationType.ToString() });
        return participantTransport;
    }
}
