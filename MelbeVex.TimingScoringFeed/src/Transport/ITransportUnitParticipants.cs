/*
 * Declares publishing segment officials, either across a whole competition setting or for one
 * segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportUnitParticipants
    {
        void PublishAllSegmentOfficials(CompetitionSetting competitionSetting);

        void PublishSegmentOfficials(Segment segment);
    }
}
