/*
 * Declares publishing every team of a competition setting in one call.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportTeams
    {
        void PublishAllTeams(CompetitionSetting competitionSetting);
    }
}
