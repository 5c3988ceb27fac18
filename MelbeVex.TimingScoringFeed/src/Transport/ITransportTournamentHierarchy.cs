/*
 * Declares publishing the tournament hierarchy of a competition setting and a segment's unit
 * hierarchy, and updating a segment's nodes, including a warmup group's.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportTournamentHierarchy
    {
        void PublishTournamentHierarchy(CompetitionSetting competitionSetting);

        void PublishUnitHierarchy(Segment segment);

        void UpdateTournamentNodes(Segment segment);

        void UpdateWarmupGroupTournamentNode(Segment segment, int number, Segment.ScheduleStatus scheduleStatus);
    }
}
