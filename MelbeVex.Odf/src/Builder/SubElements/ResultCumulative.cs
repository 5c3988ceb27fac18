/*
 * Builds ODF result entries for cumulative result and ranking messages from a category ranking.
 * CreateResultsFor chooses the segment to rank against, gets category ranks from a calculator made
 * by the factory, and turns each rank into a resultType through either the ranked or the
 * not-ranked path. The ranked path compares each entry with the one emitted just before it to flag
 * ties on both, so the order of emission matters. Cumulative result messages also get one result
 * item per segment, while sort order numbers count only the entries that are emitted.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements;

[OdfMessageType(documentTypeType.DT_CUMULATIVE_RESULT, documentTypeType.DT_RANKING)]
public partial class ResultCumulative : IResult
{
    /// <summary>
    /// Supplies the message type and the post-segment and start-list flags that steer which segment
    /// is ranked and which parts are emitted.
    /// </summary>
    private readonly OdfMessageParameter _odfMessageParameter;

    public ResultCumulative(OdfMessageParameter odfMessageParameter)
    {
        _odfMessageParameter = odfMessageParameter;
    }

    /// <summary>
    /// These collaborators are dereferenced without null checks, so they must be assigned before
    /// CreateResultsFor runs.
    /// </summary>
    public ICompetitor Competitor { get; set; }
    public IExtendedResultCumulative ExtendedResult { get; set; }
    public IOutputNames OutputNames { get; set; }
    public ICategoryRankCalcFactory OverallRankCalcFactory { get; set; }
    public IRecordIndicator RecordIndicator { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }

    public IList<resultType> CreateResultsFor(Segment segment, SegmentSchedule segmentSchedule, resultStatusType resultStatus)
    {
        var resultTypes = new List<resultType>();

        var tempSegment = segment;
        if (_odfMessageParameter.IsPostSegment || _odfMessageParameter.IsStartList)
        {
            // All is true on an empty collection, so a segment with no competitor results also
            // falls back to the previous segment.
            var needToCalculateWithPreviousSegment = segment.CompetitorResults.All(result => result.NeedsToRun());
            if (needToCalculateWithPreviousSegment && segment.SegmentStatus != Segment.ScheduleStatus.Neutralized &&
                segment.SegmentStatus != Segment.ScheduleStatus.Cancelled && segment.SegmentStatus != Segment.ScheduleStatus.Cancelled &&
                segment.SegmentStatus != Segment.ScheduleStatus.Suspended)
            {
                // still optional and in case of nothing previous it will use the current again.
                tempSegment = segment.ParentCategory.GetPreviousSegment(segment) ?? segment;
            }
        }

        // The calculator is created for the chosen segment and handed back to the factory for
        // disposal once the ranking has been computed.
        var overallRankCalc = OverallRankCalcFactory.Create(tempSegment);
        var categoryRanks = overallRankCalc.CalculateRanking("ODF: Cumulative Result");
        OverallRankCalcFactory.Dispose(overallRankCalc);

        // Holds the last emitted entry so a tie found on the current entry can also be flagged on
        // it; that entry is already in the list, so the change is seen there.
        resultType previousResultType = null;
        // Advances only for emitted entries: if the second rank yields null, the third rank gets
        // sort order 2.
        var sortOrder = 1;
        foreach (var categoryRank in categoryRanks)
        {
            // Category may be null, in which case the entry passed on is null too.
            var entry = categoryRank.Category?.GetEntry(categoryRank.Competitor);
            var segmentRank = GetSegmentRank(categoryRank, tempSegment);

            // An individual IRM on the entry forces the not-ranked path even when the segment rank
            // is positive.
            var irmOnIndividualEntry = segmentRank?.CompetitorResult?.Entry.HasIndividualIrm() ?? false;
            var resultTypeCompetitor = segmentRank?.Rank > 0 && !irmOnIndividualEntry
                ? CreateResultForRankedCompetitor(segmentRank, tempSegment, categoryRank, previousResultType)
                : CreateResultForNotRankedCompetitor(segmentRank, categoryRank);

            // Null comes back only when no segment rank was found, and such competitors are left
            // out without using a sort order number.
            if (resultTypeCompetitor is null)
            {
                continue;
            }
            resultTypeCompetitor.SortOrder = sortOrder.ToOdfSortOrder();
            sortOrder++;

            resultTypeCompetitor.Competitor = Competitor.CreateCompetitorFor(entry, segmentRank?.CompetitorResult?.Competitor);

            if (_odfMessageParameter.MessageType == documentTypeType.DT_CUMULATIVE_RESULT)
            {
                // Per-segment items are added only for cumulative result messages, not for
                // rankings.
                resultTypeCompetitor.ResultItems = GetResultItemTypes(categoryRank.SegmentRanks);
            }

            resultTypes.Add(resultTypeCompetitor);
            previousResultType = resultTypeCompetitor;
        }

        return resultTypes;
    }

    /// <summary>
    /// Returns null without a segment rank; otherwise starts with every field null, leaves active
    /// competitors that way, delegates withdrawals and marks every other status with an invalid
    /// result mark.
    /// </summary>
    private resultType CreateResultForNotRankedCompetitor(SegmentRank segmentRank, CategoryRank categoryRank)
    {
        if (segmentRank is null)
        {
            return null;
        }

        var resultType = new resultType
        {
            Rank = null,
            Result = null,
            IRM = null,
            ResultType = null
        };

        switch (segmentRank.Status)
        {
            case PerformanceStatus.Active:
                break;

            case PerformanceStatus.WithDrawn:
                SetWithdrawnInformation(segmentRank, categoryRank, resultType);
                break;

            default:
                if (segmentRank.Status != PerformanceStatus.Active || categoryRank.SegmentReached)
                {
                    resultType.ResultType = "IRM";
                    resultType.IRM = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
                    if (segmentRank.Segment.IsOfficial() &&
                        segmentRank.QualifiedForNextRound == QualificationMark.NotQualified)
                    {
                        // Competitors who are not qualified in an official segment get the
                        // extended result from GetExtendedResultByFnr.
                        resultType.ExtendedResults = new[] { ExtendedResult.GetExtendedResultByFnr() };
                    }
                }

                break;
        }

        return resultType;
    }

    /// <summary>
    /// Rank and score come from the category rank; ties, record indicators and qualification are
    /// handled only when the segment rank belongs to the ranked segment itself.
    /// </summary>
    private resultType CreateResultForRankedCompetitor(SegmentRank segmentRank, Segment segment, CategoryRank categoryRank, resultType prevResult)
    {
        var resultType = new resultType
        {
            ResultType = "POINTS",
            Rank = categoryRank.Rank.ToOdfRank(),
            Result = categoryRank.Score.ToOdfScore(),
            IRM = null
        };

        //  if not last segment, don't show ranks, record indicator, ...
        if (segmentRank.Segment.Equals(segment))
        {
            // Ties compare the ODF rank strings: a previous "3" and a current "3" both get
            // RankEqual set to Y.
            if (prevResult != null && IsRankEqual(resultType.Rank, prevResult.Rank))
            {
                prevResult.RankEqualSpecified = true;
                prevResult.RankEqual = rankEqualType.Y;

                resultType.RankEqualSpecified = true;
                resultType.RankEqual = rankEqualType.Y;
            }

            // Ranking messages carry no record indicators.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_RANKING)
            {
                resultType.RecordIndicators = RecordIndicator.GetRecordIndicatorTypes(categoryRank.BestPerformance, categoryRank.Category);
            }

            if (segment.IsOfficial() && segmentRank.QualifiedForNextRound == QualificationMark.NotQualified)
            {
                resultType.ExtendedResults = new[] { ExtendedResult.GetExtendedResultByFnr() };
            }
        }
        else
        {
            // Reaching here means GetSegmentRank fell back to an earlier segment; a non-active
            // status keeps the rank and score and adds nothing more.
            if (segmentRank.Status != PerformanceStatus.Active)
            {
                return resultType;
            }

            // For seasons below Season1819, competitors who stopped in an earlier segment get no
            // overall rank in the message.
            if (categoryRank.Category.ParentEvent.CompetitionSetting.Season < Season.Season1819)
            {
                resultType.Rank = null;
            }

            // An active competitor whose latest rank is from an earlier segment gets the extended
            // result from GetExtendedResultByFnr.
            resultType.ExtendedResults = new[]
                                         {
                                             ExtendedResult.GetExtendedResultByFnr()
                                         };
        }

        return resultType;
    }

    /// <summary>
    /// Emits one item per segment rank that has a competitor result not waiting to run, and returns
    /// null when none qualify so ResultItems stays unset.
    /// </summary>
    private resultItemType[] GetResultItemTypes(IEnumerable<SegmentRank> segmentRanks)
    {
        var resultItemTypes = new List<resultItemType>();
        foreach (var segmentRank in segmentRanks)
        {
            if (segmentRank.CompetitorResult is null || segmentRank.CompetitorResult.NeedsToRun())
            {
                continue;
            }

            var resultItemType = new resultItemType
            {
                Unit = ResultSystemCode.GetFrom(segmentRank.Segment),
                Order = segmentRank.Segment.SortOrder.ToOdfSortOrder(),
                Result = new resultItemResultType
                {
                    SortOrder = segmentRank.SortOrder.ToOdfSortOrder()
                }
            };

            // A positive rank gives a points item with score and record indicators; zero or less
            // gives an invalid result mark instead.
            if (segmentRank.Rank > 0)
            {
                resultItemType.Result.Rank = segmentRank.Rank.ToString();
                resultItemType.Result.ResultType = "POINTS";
                resultItemType.Result.Result = segmentRank.TotalScore.ToOdfScore();
                resultItemType.Result.RecordIndicators = RecordIndicator.GetRecordIndicatorTypes(segmentRank.BestPerformance, segmentRank.Segment);
            }
            else
            {
                resultItemType.Result.ResultType = "IRM";
                resultItemType.Result.IRM = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
            }

            // Rank is set only in the positive-rank branch, so the tie flag never lands on an IRM
            // item.
            if (!string.IsNullOrEmpty(resultItemType.Result.Rank) && segmentRank.IsRankEqual)
            {
                resultItemType.Result.RankEqualSpecified = true;
                resultItemType.Result.RankEqual = rankEqualType.Y;
            }

            resultItemTypes.Add(resultItemType);
        }

        return resultItemTypes.Count == 0 ? null : resultItemTypes.ToArray();
    }

    /// <summary>
    /// Walks back through earlier segments until one has a rank: with segments A, B and C and ranks
    /// only for A, asking for C returns A's rank; null comes back once no earlier segment exists.
    /// </summary>
    private static SegmentRank GetSegmentRank(CategoryRank categoryRank, Segment segment)
    {
        var segmentRank = categoryRank.GetSegmentRank(segment);
        if (segmentRank is not null)
        {
            return segmentRank;
        }

        var previousSegment = categoryRank.Category.GetPreviousSegment(segment);
        if (previousSegment is not null)
        {
            segmentRank = GetSegmentRank(categoryRank, previousSegment);
        }

        return segmentRank;
    }

    private static bool IsRankEqual(string currentRank, string previousRank)
    {
        // Null or empty ranks never count as equal; otherwise the comparison is an exact ordinal
        // string match.
        return !string.IsNullOrEmpty(currentRank) && !string.IsNullOrEmpty(previousRank) && string.Equals(currentRank, previousRank);
    }

    /// <summary>
    /// Short segments give an invalid result mark, plus the extended result from
    /// GetExtendedResultByFnr when an official segment is not qualified; other segments keep the
    /// points score and add an ER extended result with the values WD and Y.
    /// </summary>
    private void SetWithdrawnInformation(SegmentRank currentSegmentRank, CategoryRank categoryRank, resultType resultType)
    {
        // short segments => mark IRM + ER should be generated
        if (currentSegmentRank.Segment.IsShortSegment())
        {
            resultType.ResultType = "IRM";
            resultType.IRM = OutputNames.GetInvalidResultMarkName(currentSegmentRank.Status);

            if (currentSegmentRank.Segment.IsOfficial() && currentSegmentRank.QualifiedForNextRound == QualificationMark.NotQualified)
            {
                resultType.ExtendedResults = new[]
                                             {
                                                 ExtendedResult.GetExtendedResultByFnr()
                                             };
            }
        }
        else
        {
            resultType.ResultType = "POINTS";
            // The cumulative category score is kept, so the competitor still shows points from the
            // segments already skated.
            resultType.Result = categoryRank.Score.ToOdfScore();

            // long segments => no mark IRM + note="WD"
            var extendedResult = new extendedResultsDataType("ER", "WD", "Y");
            resultType.ExtendedResults = new[] { extendedResult };
        }
    }
}
