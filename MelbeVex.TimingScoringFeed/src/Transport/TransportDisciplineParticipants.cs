/*
 * Publishes a competition setting's individual and team competitors as participants, each with a
 * registration against the discipline's tournament node, through BusWrapper bulk calls. The person
 * path keeps only accreditations whose main function id is "AA01". The team path merges couples,
 * teams and synchronized teams, and visits each one as an ICompetitorVisitor to collect its member
 * relations. Participants are sent before registrations, and the team path sends relation batches
 * last, one per team participant.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;
using Participant = DradeZa.Feed.ServiceContract.Participant;
using Registration = DradeZa.Feed.ServiceContract.Registration;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;
using Team = MelbeVex.Infrastructure.DomainModel.Athletes.Team;

namespace MelbeVex.TimingScoringFeed.Transport;

/// <summary>
/// Acting as the competitor visitor lets Accept call the Visit overload that matches the
/// competitor's runtime type, and that overload returns the competitor's member relations.
/// </summary>
public class TransportDisciplineParticipants : TransportParticipantBase, ITransportDisciplineParticipants,

    ICompetitorVisitor<Rel_Participant_Participant[], ParticipantParameter>
{
    /// <summary>
    /// Each one is used as the Code of the Details extension whose Type is the inherited MARKER,
    /// and it is paired with the matching registration type name as Value.
    /// </summary>
    private const string MARKER_PERSON = "Person";
    private const string MARKER_TEAM = "Team";

    /// <summary>
    /// A single competitor has no members, so it gets an empty relation array.
    /// </summary>
    public Rel_Participant_Participant[] Visit(Single single, ParticipantParameter parameter)
    {
        return [];
    }

    public Rel_Participant_Participant[] Visit(Couple couple, ParticipantParameter parameter)
    {
        return GetTeamMemberRelations(parameter.CompetitionSetting, couple).ToArray();
    }

    public Rel_Participant_Participant[] Visit(Team team, ParticipantParameter parameter)
    {
        return GetTeamMemberRelations(parameter.CompetitionSetting, team).ToArray();
    }

    /// <summary>
    /// Synchronized teams are part of the team publish, but they add no relations; their empty
    /// array is still passed to a bulk call at the end of PublishAllTeamParticipants.
    /// </summary>
    public Rel_Participant_Participant[] Visit(SynchronizedTeam synchronizedTeam, ParticipantParameter parameter)
    {
        return [];
    }

    public void PublishAllPersonParticipants(CompetitionSetting competitionSetting)
    {
        // The filter is an exact string comparison on MainFunctionId, so accreditations with any
        // other main function are not published.
        var functionIdAA01Accreditations = competitionSetting.PersonAccreditations
            .Where(x => x.Value.MainFunctionId == "AA01");
        // The dictionary keys are the competitors themselves, and the values are used only for the
        // filter above.
        var allPersons = functionIdAA01Accreditations.Select(x => x.Key);
        var participants = new List<Participant>();
        var registrations = new List<Registration>();
        var tournamentNodeId = GetDisciplineId(competitionSetting);

        foreach (var competitor in allPersons)
        {
            var participant = GetParticipantTransport(competitionSetting, competitor,
                RegistrationType.Person);
            participants.Add(participant);

            var registration = new Registration
            {
                ParticipantId = participant.ParticipantId,
                TournamentNodeId = tournamentNodeId,
                Type = RegistrationTypeKind.ATHLETE,
                Status = GetRegistrationStatus(competitor.Accreditations[competitionSetting].AccreditationStatus),
                Details =
                {
                    new BaseExtension()
                    {
                        Type = MARKER,
                        Code = MARKER_PERSON,
                        Value = RegistrationType.Person.ToString()
                    }
                }
            };
            registrations.Add(registration);
        }

        // Both calls pass the registration type name, so the person participant set and the team
        // participant set are submitted under different keys.
        BusWrapper.BulkUpdateAndRemove(participants, RegistrationType.Person.ToString());
        BusWrapper.BulkUpdateAndRemove(registrations, tournamentNodeId, RegistrationType.Person.ToString());
    }

    public void PublishAllTeamParticipants(CompetitionSetting competitionSetting)
    {
        var participants = new List<Participant>();
        var registrations = new List<Registration>();
        var relationsList = new List<(Rel_Participant_Participant[], string ParticipantId)>();
        var competitors = new List<Competitor>();

        // Couples are added first, then teams, then synchronized teams, and this order sets the
        // order of the published lists.
        var coupleAccreditations = competitionSetting.CoupleAccreditations.Select(x => x.Key).ToList();
        var teamAccreditations = competitionSetting.TeamAccreditations.Select(x => x.Key).ToList();
        var synchronizedTeamAccreditations = competitionSetting.SynchronizedTeamAccreditations.Select(x => x.Key).ToList();

        competitors.AddRange(coupleAccreditations);
        competitors.AddRange(teamAccreditations);
        competitors.AddRange(synchronizedTeamAccreditations);

        var tournamentNodeId = GetDisciplineId(competitionSetting);

        foreach (var competitor in competitors)
        {
            // No registration type is passed here, unlike the person path, which passes
            // RegistrationType.Person.
            var participant = GetParticipantTransport(competitionSetting, competitor);
            participants.Add(participant);

            var registration = new Registration
            {
                ParticipantId = participant.ParticipantId,
                TournamentNodeId = tournamentNodeId,
                Type = RegistrationTypeKind.TEAM,
                Status = GetRegistrationStatus(competitor.GetAccreditation(competitionSetting)?.AccreditationStatus),
                Details =
                {
                    new BaseExtension()
                    {
                        Type = MARKER,
                        Code = MARKER_TEAM,
                        Value = RegistrationType.Team.ToString()
                    }
                }
            };
            registrations.Add(registration);

            // Rel_Participant_Participant
            var parameter = new ParticipantParameter
            {
                CompetitionSetting = competitionSetting
            };

            // Dispatch comes back to one of this class's Visit overloads, so couples and teams get
            // relations from GetTeamMemberRelations and synchronized teams get none.
            var members = competitor.Accept<Rel_Participant_Participant[], ParticipantParameter>(this, parameter);

            // Each relation array is paired with its owning participant's id, because the final
            // loop publishes each array keyed by that parent.
            relationsList.Add((members, participant.ParticipantId));
        }

        BusWrapper.BulkUpdateAndRemove(participants, RegistrationType.Team.ToString());
        BusWrapper.BulkUpdateAndRemove(registrations, tournamentNodeId, RegistrationType.Team.ToString());

        // One bulk call is made per team competitor, including calls with empty arrays, and only
        // after all participants and registrations have been sent.
        foreach (var (relations, participantId) in relationsList)
        {
            BusWrapper.BulkUpdateAndRemove(relations, participantId);
        }
    }
}
