/*
 * Holds one entry's standing in one segment of a category, with its per-segment results kept in
 * SegmentRanks. IsFinished checks the entry's results for runs still due in Segment.
 * SegmentReached reads the qualification marks of every rank up to the segment before Segment.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public class CategoryRank
{
    public BestPerformance BestPerformance { get; set; }
    public Category Category { get; set; }

    public Competitor Competitor
    {
        get { return Entry?.Competitor; }
    }

    public Entry Entry { get; set; }
    public EntryStatus EntryStatus => Entry.Status;
    /// <summary>
    /// True when no result of the entry both still needs to run and belongs to Segment; results of
    /// other segments do not count.
    /// </summary>
    public bool IsFinished => !Entry.Results.Any(result => result.NeedsToRun() && result.ParentSegment.Equals(Segment));
    public int Rank { get; set; }
    public decimal Score { get; set; }
    public decimal ScoreToBeat { get; set; }
    public Segment Segment { get; set; }

    public bool SegmentReached
    {
        get
        {
            // With no previous segment, the null comparison below is false and the filter matches
            // nothing, so All on the empty list returns true. A previous segment with
            // NumberQualified of zero or less also counts as reached.
            var previousSegment = Category.GetPreviousSegment(Segment);
            if (previousSegment?.NumberQualified <= 0)
            {
                return true;
            }

            return SegmentRanks
                .Where(rank => rank.Segment.SortOrder <= previousSegment?.SortOrder)
                .ToList()
                .All(rank => rank.QualifiedForNextRound == QualificationMark.Qualified);
        }
    }

    public int SortOrder { get; set; }
    public List<SegmentRank> SegmentRanks { get; set; } = new List<SegmentRank>();

    public SegmentRank GetSegmentRank(Segment segment)
    {
        return SegmentRanks.FirstOrDefault(rank => rank.Segment.Equals(segment));
    }

    public SegmentRank GetSegmentRank(Segment segment, Competitor competitor)
    {
        // The static Equals compares null segments without throwing. If a competitor is given and
        // the first rank for the segment has a competitor, the search narrows to segment and
        // competitor, and may then return null.
        var retVal = SegmentRanks.FirstOrDefault(rank => Equals(rank.Segment, segment));

        if (competitor != null)
        {
            if (retVal?.CompetitorResult?.Competitor != null)
            {
                return SegmentRanks.FirstOrDefault(rank => Equals(rank.Segment, segment) && Equals(rank.CompetitorResult.Competitor, competitor));
            }
        }

        return retVal;
    }
}
