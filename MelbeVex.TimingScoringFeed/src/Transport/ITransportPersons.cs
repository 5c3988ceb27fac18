/*
 * Declares publishing every person of a competition setting in one call.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportPersons
    {
        void PublishAllPersons(CompetitionSetting competitionSetting);
    }
}
