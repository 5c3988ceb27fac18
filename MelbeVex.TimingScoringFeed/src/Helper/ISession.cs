/*
 * Declares how session tournament nodes and the relations linking those nodes are built. Each
 * comes in two overloads, one for a whole competition event and one for a single segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Feed.ServiceContract;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;

namespace MelbeVex.TimingScoringFeed.Helper
{
    public interface ISession
    {
        IList<TournamentNode> CreateSessionsFor(CompetitionEvent competitionEvent);

        IList<TournamentNode> CreateSessionsFor(Segment segment);

        IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(CompetitionEvent competitionEvent);

        IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(Segment segment);
    }
}
