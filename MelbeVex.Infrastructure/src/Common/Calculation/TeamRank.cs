/*
 * Gathers a team's segment ranks, grouped by segment in a private dictionary, alongside total
 * points, ranks and sort orders with and without the current segment. The indexer reads and writes
 * that dictionary. GetAllSegmentRanks flattens it ordered by segment start time. The team's status
 * comes from its first category entry.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Infrastructure.Common.Calculation;

public class TeamRank
{
    private readonly IDictionary<Segment, IList<SegmentRank>> _segmentRank =
        new Dictionary<Segment, IList<SegmentRank>>();

    public IList<SegmentRank> this[Segment segment]
    {
        get
        {
            // A missing segment yields a new empty list that is not stored, so items added to it
            // are lost. To register ranks for a segment, assign a list through the setter instead.
            if (_segmentRank.ContainsKey(segment))
            {
                return _segmentRank[segment];
            }

            return new List<SegmentRank>();
        }

        set
        {
            // Replaces the list of a known segment or adds a new key, so repeated assignments
            // leave one entry per segment.
            if (_segmentRank.ContainsKey(segment))
            {
                _segmentRank[segment] = value;
                return;
            }

            _segmentRank.Add(segment, value);
        }
    }

    /// <summary>
    /// A team with no category entries counts as Active.
    /// </summary>
    public EntryStatus EntryStatus =>
        Team.EntriesInCategories.FirstOrDefault()?.Status ?? EntryStatus.Active;

    public bool FinalReached { get; set; }
    public int QualificationTotalTeamPoints { get; set; }
    public Team Team { get; set; }

    public virtual ISet<SegmentRank> SegmentRanksUsed { get; set; } =
        new HashSet<SegmentRank>();

    public TieBreakInformation TieBreakInformation { get; set; }
    public int TotalRank { get; set; }
    public int TotalRankWithoutCurrent { get; set; }
    public int TotalSortOrder { get; set; }
    public int TotalSortOrderWithoutCurrent { get; set; }
    public int TotalTeamPoints { get; set; }
    public int TotalTeamPointsWithoutCurrent { get; set; }

    public TeamRank()
    {
        // Created here, so TieBreakInformation is non-null unless reassigned.
        TieBreakInformation = new TieBreakInformation();
    }

    public bool ContainsSegment(Segment segment)
    {
        return _segmentRank.ContainsKey(segment);
    }

    public IEnumerable<SegmentRank> GetAllSegmentRanks()
    {
        // orderby is stable, so ranks sharing a StartTime keep the order in which the dictionary
        // yields them.
        return
            from key in _segmentRank.Values
            from teamRank in key
            orderby teamRank.Segment.StartTime
            select teamRank;
    }

    public IEnumerable<SegmentRank> GetSegmentRanksFor(Segment segment)
    {
        return this[segment];
    }

    public bool IsActiveTeam()
    {
        return EntryStatus == EntryStatus.Active;
    }
}
