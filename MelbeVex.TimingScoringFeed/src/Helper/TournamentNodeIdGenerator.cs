using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.TimingScoringFeed.Helper
{
    /// <summary>
    /// Tournament node ids are semicolon-joined paths: the tournament id of the competition type
    /// followed by the competition setting id, the node type, and then the category id and the
    /// segment id where the node comes from one. A competition setting, a category and a segment
    /// thus never share an id, and the phase and unit of one segment differ by their node type.
    /// </summary>
    public class TournamentNodeIdGenerator : ITournamentNodeIdGenerator
    {
        public string GetTournamentNodeFrom(Segment segment, TournamentNodeTypeKind type)
            => $"{GetTournamentNodeFrom(segment.ParentCategory, type)};{segment.Id}";

        /// <summary>
        /// The tournament node is the one of the competition type; every other node is the
        /// setting's own.
        /// </summary>
        public string GetTournamentNodeFrom(CompetitionSetting competitionSetting, TournamentNodeTypeKind type)
            => type == TournamentNodeTypeKind.TOURNAMENT
                   ? GetTournamentId(competitionSetting.CompetitionType)
                   : $"{GetTournamentId(competitionSetting.CompetitionType)}{competitionSetting.Id};{type}";

        public string GetTournamentNodeFrom(Category category, TournamentNodeTypeKind type)
            => $"{GetTournamentNodeFrom(category.ParentEvent.CompetitionSetting, type)};{category.Id}";

        /// <summary>
        /// The competition type's name and a separator, e.g. "WorldChampionships;".
        /// </summary>
        public string GetTournamentId(CompetitionType competitionType) => competitionType + ";";
    }
}
