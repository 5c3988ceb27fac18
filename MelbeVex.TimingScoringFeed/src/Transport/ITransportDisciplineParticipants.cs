/*
 * Declares publishing every person participant and every team participant of a competition
 * setting, as two separate calls.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportDisciplineParticipants
    {
        void PublishAllPersonParticipants(CompetitionSetting competitionSetting);

        void PublishAllTeamParticipants(CompetitionSetting competitionSetting);
    }
}
