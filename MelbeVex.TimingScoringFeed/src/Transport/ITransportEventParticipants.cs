/*
 * Declares publishing all entries and event officials for a competition setting, and publishing
 * officials or updating entries for a single segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportEventParticipants
    {
        void PublishAllEntries(CompetitionSetting competitionSetting);

        void PublishAllEventOfficials(CompetitionSetting competitionSetting);

        void PublishEventOfficials(Segment segment);

        void UpdateSegmentEntries(Segment segment);
    }
}
