/*
 * Publishes the officials assigned to a segment as feed participants and as official registrations
 * on that segment's unit. For each official a participant is built through the base helper, with
 * its organization overwritten to "ISU" when the official is flagged as ISU. A registration then
 * links that participant to the unit with a role and status. Registrations go out in a bulk
 * update-and-remove keyed on the unit id and the "SegmentOfficial" label, and participants follow
 * in a bulk update. PublishAllSegmentOfficials repeats this for every segment of the competition.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportUnitParticipants : TransportStateInfoBase, ITransportUnitParticipants
{
    public void PublishAllSegmentOfficials(CompetitionSetting competitionSetting)
    {
        foreach (var segment in competitionSetting.GetAllSegments())
        {
            PublishSegmentOfficials(segment);
        }
    }

    public void PublishSegmentOfficials(Segment segment)
    {
        var participants = new List<Participant>();
        var registrations = new List<Registration>();

        // The competition setting is reached through the segment's parent category and event, and
        // it is needed for the participant and role lookups.
        var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
        var officials = segment.Officials;

        var unitId = GetUnitId(segment);
        foreach (var segmentOfficial in officials)
        {
            var person = segmentOfficial.Person;
            var participantTransport = GetParticipantTransport(competitionSetting, person, RegistrationType.Person);
            if (segmentOfficial.IsISU)
            {
                participantTransport.OrganizationId = "ISU";
            }

            participants.Add(participantTransport);

            // Only judges get a role modifier: a judge whose JudgeId is 3 gets "3", and every
            // other function gets an empty string.
            var segmentOfficialFromPerson = new Registration
            {
                ParticipantId = participantTransport.ParticipantId,
                TournamentNodeId = unitId,
                Type = RegistrationTypeKind.OFFICIAL,
                RegistrationRoleId = GetRegistrationRoleId(competitionSetting, segmentOfficial),
                RegistrationRoleModifier =
                    segmentOfficial.Function == SegmentOfficialFunction.Judge
                        ? $"{segmentOfficial.JudgeId.ToString()}"
                        : string.Empty,
                Status = RegistrationStatusKind.ACTIVE
            };
            // Tags each registration with a marker detail whose value is "SegmentOfficial".
            segmentOfficialFromPerson.Details.Add(new BaseExtension { Type = MARKER, Code = MARKER_OFFICIAL, Value = "SegmentOfficial" });

            registrations.Add(segmentOfficialFromPerson);
        }

        // A segment with no officials still makes both calls, with empty lists.
        BusWrapper.BulkUpdateAndRemove(registrations, unitId, "SegmentOfficial");
        BusWrapper.BulkUpdate(participants);
    }
}
