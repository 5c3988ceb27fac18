/*
 * Bundles one snapshot of team qualification: the current segment, the team ranks, how many teams
 * qualify, segments finished out of the total, and teams left. The empty constructor leaves
 * everything unset for object initializers.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public class TeamQualificationDto
{
    public Segment CurrentSegment { get; set; }
    public int NumberQualifiedForTeams { get; set; }
    public int SegmentsFinished { get; set; }
    public int SegmentsTotal { get; set; }
    public IEnumerable<TeamRank> TeamRanks { get; set; }
    public int TeamsLeft { get; set; }

    public TeamQualificationDto()
    {
    }

    /// <summary>
    /// TeamRanks keeps the given sequence itself, so a deferred LINQ query is re-evaluated each
    /// time it is enumerated.
    /// </summary>
    public TeamQualificationDto(Segment currentSegment, IEnumerable<TeamRank> teamRanks,
        int numberQualifiedForTeams, int segmentsFinished, int segmentsTotal, int teamsLeft)
    {
        CurrentSegment = currentSegment;
        TeamRanks = teamRanks;
        NumberQualifiedForTeams = numberQualifiedForTeams;
        SegmentsFinished = segmentsFinished;
        SegmentsTotal = segmentsTotal;
        TeamsLeft = teamsLeft;
    }
}
