/*
 * Declares publishing every organization of a competition setting in one call.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportOrganizations
    {
        void PublishAllOrganizations(CompetitionSetting competitionSetting);
    }
}
