/*
 * Builds one print athlete row per ranked competitor of a category for a combined short and free
 * result list, along with per-segment data units and legend entries. CreateAthletes clears the
 * shared unit and legend caches and computes the category ranking for the segment. For each ranked
 * entry it creates a base athlete, then fills the total result, the per-segment ranks and the ID,
 * in that order. The current athlete is kept in a field that the fill methods write into, so they
 * only work after CreateAthletes has assigned it. All injected factories and caches must be set
 * before the call.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.Reports.SectionHelper.DataUnits;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.COMBINED_SF_PART, PrintTable.RESULT_LIST_SHORT_CONTESTANT, PrintTable.RESULT_LIST_FREE_CONTESTANT, PrintTable.INFORMAL_RESULT_LIST)]
public class CombinedResultLists : IDataAthleteSectionCreator
{
    private readonly Segment _segment;
    private ICategoryRankCalcFactory? _categoryRankCalcFactory;
    private ICompetitorDataAthleteFactory? _competitorDataAthleteFactory;
    private ReportDocument.dataAthlete? _dataAthlete;
    private IDataUnitCache? _dataUnitCache;
    private ILegendTypeCache? _legendTypeCache;
    private IOutputNames? _outputNames;

    public ICategoryRankCalcFactory? CategoryRankCalcFactory
    {
        get => _categoryRankCalcFactory;
        set => _categoryRankCalcFactory = value;
    }

    public ICompetitorDataAthleteFactory? CompetitorDataAthleteFactory
    {
        get => _competitorDataAthleteFactory;
        set => _competitorDataAthleteFactory = value;
    }

    public IDataUnitCache? DataUnitCache
    {
        get => _dataUnitCache;
        set => _dataUnitCache = value;
    }

    public ILegendTypeCache? LegendTypeCache
    {
        get => _legendTypeCache;
        set => _legendTypeCache = value;
    }

    public IOutputNames? OutputNames
    {
        get => _outputNames;
        set => _outputNames = value;
    }

    public CombinedResultLists(Segment segment)
    {
        _segment = segment;
    }

    public IList<ReportDocument.dataAthlete> CreateAthletes()
    {
        var result = new List<ReportDocument.dataAthlete>();
        // A null segment yields an empty list before any cache or factory is touched.
        if (_segment == null)
        {
            return result;
        }

        // Clearing here makes the caches hold only the units and legend entries of this call, and
        // every athlete's units are added to these same caches.
        _dataUnitCache!.Clear();
        _legendTypeCache!.Clear();
        var categoryRankCalc = _categoryRankCalcFactory!.Create(_segment);
        var category = _segment.ParentCategory;
        var categoryRankings = categoryRankCalc.CalculateRanking("Print: Results");
        // The rank calculator is released as soon as the rankings are read, and only the returned
        // rankings are used afterwards.
        _categoryRankCalcFactory.Dispose(categoryRankCalc);
        foreach (var item in categoryRankings)
        {
            var competitorDataAthlete = _competitorDataAthleteFactory!.CreateFor(item.Competitor, category);
            _dataAthlete = competitorDataAthlete.CreateFor();
            _competitorDataAthleteFactory.Dispose(competitorDataAthlete);
            FillTotalResult(item);
            FillSegmentValues(item);
            FillDataAthleteDetailsFrom(item.Competitor);
            result.Add(_dataAthlete);
        }

        return result;
    }

    /// <summary>
    /// Only the segment-based fields are set here. ID, Rank, Header and FinalNotReached start empty
    /// and are filled later by FillSegmentValues. Type is "F" for a free segment and "S" otherwise.
    /// </summary>
    private static ReportDocument.dataUnits CreateDataUnits(Segment segment)
    {
        return new ReportDocument.dataUnits
        {
            ID = string.Empty,
            SortOrder = segment.SortOrder.ToPrintSortOrder(),
            Rank = string.Empty,
            Header = string.Empty,
            FinalNotReached = string.Empty,
            Type = segment.IsFreeSegment() ? "F" : "S"
        };
    }

    /// <summary>
    /// True for both disqualification statuses. It is used to blank the total score and to move the
    /// free-segment mark into the short column.
    /// </summary>
    private static bool EntryDsqOrDqb(CategoryRank categoryRank)
    {
        return categoryRank.EntryStatus == EntryStatus.Disqualified || categoryRank.EntryStatus == EntryStatus.DisqualifiedForUnsportsmanlike;
    }

    private void FillDataAthleteDetailsFrom(Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
        _dataAthlete!.ID = competitor.Id.ToPrintId();
    }

    /// <summary>
    /// Walks every segment of the parent category, not only the printed one, so each athlete gets
    /// one unit per category segment, in category order.
    /// </summary>
    private void FillSegmentValues(CategoryRank categoryRank)
    {
        // Both rank columns start null, so a segment without a rank leaves its column null.
        _dataAthlete!.RankFree = null;
        _dataAthlete.RankShort = null;
        foreach (var segment in _segment.ParentCategory!.Segments)
        {
            string resultText;
            var segmentName = segment.GetDefaultShortName();
            var dataUnit = CreateDataUnits(segment);
            dataUnit.Header = segmentName;
            var segmentRank = categoryRank.GetSegmentRank(segment);
            // With no rank for this segment, the unit still goes to the cache with empty ID and
            // Rank, so every athlete contributes the same number of units.
            if (segmentRank == null)
            {
                _dataUnitCache!.AddUnit(dataUnit);
                continue;
            }

            // A positive rank with Active status prints the place. Any other case prints the
            // invalid-result mark for the status and adds that status to the legend.
            if (segmentRank.Rank > 0 && segmentRank.Status == PerformanceStatus.Active)
            {
                resultText = segmentRank.Rank.ToPrintRank();
            }
            else
            {
                resultText = _outputNames!.GetInvalidResultMarkName(segmentRank.Status);
                segmentRank.Status.AddToLegend(_legendTypeCache!);
            }

            if (segment.IsShortSegment())
            {
                _dataAthlete.RankShort = resultText;
            }
            else
            {

                // For a disqualified entry whose free segment was not performed or not submitted,
                // the mark is shown in the short column and the free column is cleared.
                if ((segmentRank.Status == PerformanceStatus.SegmentNotPerformed ||
                    segmentRank.Status == PerformanceStatus.NotSubmitted) && EntryDsqOrDqb(categoryRank))
                {
                    _dataAthlete.RankShort = resultText;
                    _dataAthlete.RankFree = null;
                }
                else
                {
                    _dataAthlete.RankFree = resultText;
                }
            }

            dataUnit.ID = categoryRank.Entry.Competitor.Id.ToPrintId();
            dataUnit.Rank = resultText;
            // Final Not Reached is set only for an Active result of an entry whose SegmentReached
            // is false.
            dataUnit.FinalNotReached = categoryRank.SegmentReached == false && segmentRank.Status == PerformanceStatus.Active ? "Final Not Reached" : string.Empty;
            _dataUnitCache!.AddUnit(dataUnit);
        }
    }

    /// <summary>
    /// Rank stays empty unless the category rank is positive. For example, rank 3 prints through
    /// ToPrintRank, while rank 0 prints nothing.
    /// </summary>
    private void FillTotalResult(CategoryRank categoryRank)
    {
        _dataAthlete!.Rank = "";
        _dataAthlete.Tot_Segment_Score = "";
        if (categoryRank.Rank > 0)
        {
            _dataAthlete.Rank = categoryRank.Rank.ToPrintRank();
        }

        // For seasons before Season2021, an entry that did not reach the segment has its rank
        // blanked even when it is positive.
        if (!categoryRank.SegmentReached && (int)categoryRank.Category!.ParentEvent!.CompetitionSetting!.Season < (int)Season.Season2021)
        {
            _dataAthlete.Rank = string.Empty;
        }

        // Disqualified entries get an empty total score, and all others get their score formatted
        // for print.
        _dataAthlete.Tot_Segment_Score = EntryDsqOrDqb(categoryRank) ? string.Empty : categoryRank.Score.ToPrintScore();
    }
}
