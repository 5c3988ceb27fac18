/*
 * Declares how string tournament node ids are derived from a segment, competition setting or
 * category together with a TournamentNodeTypeKind, and how a tournament id comes from a
 * competition type.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.TimingScoringFeed.Helper
{
    public interface ITournamentNodeIdGenerator
    {
        string GetTournamentNodeFrom(Segment segment, TournamentNodeTypeKind type);

        string GetTournamentNodeFrom(CompetitionSetting competitionSetting, TournamentNodeTypeKind type);

        string GetTournamentNodeFrom(Category category, TournamentNodeTypeKind type);

        string GetTournamentId(CompetitionType competitionType);
    }
}
