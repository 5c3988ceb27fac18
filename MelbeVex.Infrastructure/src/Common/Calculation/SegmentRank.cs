/*
 * Holds one competitor's standing in one segment: scores, deductions, rank, sort order, team
 * points, qualification mark and performance status. Most figures exist twice, as a plain and an
 * Internal copy, and nothing in this class keeps the two copies in step.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation;

public class SegmentRank
{
    public BestPerformance BestPerformance { get; set; }
    public Competitor Competitor { get; set; }
    public CompetitorResult CompetitorResult { get; set; }
    public QualificationMark InternalQualifiedForNextRound { get; set; }
    public int InternalRank { get; set; }
    public int InternalSortOrder { get; set; }
    public int InternalTeamPoints { get; set; }
    public decimal InternalTotalComponentScore { get; set; }
    public decimal InternalTotalDeductions { get; set; }
    public decimal InternalTotalElementScore { get; set; }
    public decimal InternalTotalScore { get; set; }
    public bool IsInternalRankEqual { get; set; }
    public bool IsRankEqual { get; set; }
    public QualificationMark QualifiedForNextRound { get; set; }
    public int Rank { get; set; }
    public Segment Segment { get; set; }
    public int SortOrder { get; set; }
    public PerformanceStatus Status { get; set; }
    public int TeamPoints { get; set; }
    public decimal TotalComponentScore { get; set; }
    public decimal TotalDeductions { get; set; }
    public decimal TotalElementScore { get; set; }
    public decimal TotalScore { get; set; }

    /// <summary>
    /// Tests the plain Status; there is no internal status.
    /// </summary>
    public bool IsActiveCompetitor()
    {
        return Status == PerformanceStatus.Active;
    }

    /// <summary>
    /// Reads the Internal mark, not QualifiedForNextRound, so the two checks can disagree.
    /// CategoryRank.SegmentReached uses the plain QualifiedForNextRound.
    /// </summary>
    public bool IsInternalQualifiedCompetitor()
    {
        return InternalQualifiedForNextRound == QualificationMark.Qualified;
    }
}
