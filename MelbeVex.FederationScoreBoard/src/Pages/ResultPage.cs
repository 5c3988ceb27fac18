/*
 * Renders the result page shown on the scoreboard after a performance. It ranks the whole category
 * with a calculator from CategoryRankCalcFactory, then builds a ResultModel in one of two shapes.
 * For a first segment it lists this segment's ranks alone; otherwise it lists the category
 * standing with one rank column per segment, built by GetSegmentRanks. The entry matching
 * competitorId supplies CurrentStartNumber, and the model is rendered with the "ResultTemplate"
 * Razor template into a PageData named scb.htm.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Models;

namespace MelbeVex.FederationScoreBoard.Pages;

public class ResultPage : IResultPage
{
    public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
    public IOutputNames OutputNames { get; set; }
    public IRazorTemplateService RazorTemplateService { get; set; }
    public ISegmentRankingCalc SegmentRankingCalc { get; set; }

    public async Task<PageData> CreatePage(Segment segment, int competitorId)
    {
        var result = new PageData();

        var category = segment.ParentCategory;
        var compSetting = category!.ParentEvent.CompetitionSetting;

        // The calculator comes from the factory and is handed back through the factory's Dispose
        // once the ranking is obtained, so nothing after that call may use rankCalc.
        var rankCalc = CategoryRankCalcFactory.Create(segment);
        var categoryRankings = rankCalc.CalculateRanking("Fed SCB: Result Page");
        CategoryRankCalcFactory.Dispose(rankCalc);
        
        var resultModel = new ResultModel
                          {
                              CategoryName = category.Name.ToUpper(),
                              SegmentName = segment.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture),
                              SegmentShortNames = [],
                              ShowNation = compSetting.PdfShowNation,
                              ShowClub = compSetting.PdfShowClub
                          };
        // There is one short name per category segment, in the category's order. GetSegmentRanks
        // walks the same list, so each rank column lines up with its heading.
        foreach (var s in category.Segments)
        {
            var segShortName = s.GetDefaultShortName();
            resultModel.SegmentShortNames.Add(segShortName);
        }

        if (segment.IsFirstSegment())
        {
            // Segment ranks from every category ranking are flattened and narrowed to this
            // segment, dropping results that still need to skate. They are then ordered by
            // SortOrder rather than by rank.
            var segmentRanks = categoryRankings
                                .SelectMany(r => r.SegmentRanks)
                                .Where(sr => sr.CompetitorResult.ParentSegment.Id == segment.Id && !sr.CompetitorResult.NeedsToRun())
                                .OrderBy(r => r.SortOrder)
                                .ToList();
            // A competitor who is not in the filtered list gets CurrentStartNumber 0.
            var curSegRank = segmentRanks.FirstOrDefault(r => r.Competitor.Id.Equals(competitorId));
            resultModel.CurrentStartNumber = curSegRank?.CompetitorResult.StartNumber ?? 0;
            resultModel.Ranking = [];
            foreach (var segRank in segmentRanks)
            {
                // Score stays empty unless the result is Active. Rank shows the invalid-result
                // mark unless the result is Active with a rank above 0. SegmentRanks holds only
                // this segment's formatted rank.
                resultModel.Ranking.Add(new RankingModel
                                        {
                                            Score = segRank.CompetitorResult.Status == PerformanceStatus.Active
                                                        ? segRank.TotalScore.FormatPoints()
                                                        : string.Empty,
                                            SegmentRanks = [segRank.Rank.FormatRank()],
                                            Rank = segRank.Rank > 0 && segRank.CompetitorResult.Status == PerformanceStatus.Active
                                                       ? segRank.Rank.FormatRank()
                                                       : OutputNames.GetInvalidResultMarkName(segRank.CompetitorResult.Status, OutputDescriptionType.ShortWithParenthesis),
                                            StartNumber = segRank.CompetitorResult.StartNumber,
                                            Name = segRank.Competitor.SCBName(),
                                            Noc = segRank.Competitor.GetNocCode(),
                                            Club = segRank.Competitor.GetClubShort(),
                                            ClubName = segRank.Competitor.GetClub(),
                                            ClubName2 = segRank.Competitor.GetClub2()
                                        });
            }
        }
        else
        {
            // Only entries that have reached this segment and are finished appear, ordered by
            // SortOrder.
            var categoryRanks = categoryRankings.Where(r => r.SegmentReached && r.IsFinished)
                                                .OrderBy(r => r.SortOrder)
                                                .ToList();
            resultModel.Ranking = [];
            foreach (var catRank in categoryRanks)
            {
                var catSegmentRank = catRank.GetSegmentRank(segment);
                // The start number and competitor come from this entry's result in the current
                // segment. With no such result, the start number is 0 and
                // GetParticipatingCompetitor receives a null competitor.
                var startNo = catSegmentRank?.CompetitorResult?.StartNumber ?? 0;
                var pe = catSegmentRank?.CompetitorResult;
                var c = catRank.Competitor.GetParticipatingCompetitor(segment, pe?.Competitor);
                // Rank shows the category rank only for an Active entry with a rank above 0; in
                // every other case it shows the entry status description.
                resultModel.Ranking.Add(new RankingModel
                                        {
                                            Score = catRank.Score.FormatPoints(),
                                            SegmentRanks = GetSegmentRanks(segment, catRank),
                                            Rank = catRank.Rank > 0 && catRank.EntryStatus == EntryStatus.Active
                                                       ? catRank.Rank.FormatRank()
                                                       : catRank.EntryStatus.Description(),
                                            StartNumber = startNo,
                                            Name = c?.SCBName(),
                                            Noc = c?.GetNocCode(),
                                            Club = c?.GetClubShort(),
                                            ClubName = c?.GetClub(),
                                            ClubName2 = c?.GetClub2()
                                        });
                
                // CurrentStartNumber is assigned only on a match, so with no match it keeps the
                // value the model was created with.
                if(c is not null && c.Id == competitorId)
                {
                    resultModel.CurrentStartNumber = startNo;
                }
            }
        }
        
        var content = await RazorTemplateService.CompileAsync("ResultTemplate", resultModel);
        result.Content = content;
        result.Name = "scb.htm";

        return result;
    }

    /// <summary>
    /// Returns one string per category segment, in category order, for one competitor's row. A
    /// segment with no rank gives an empty string, an Active rank above 0 gives its ToScbRank text,
    /// and anything else gives the short invalid-result mark. For two segments where only the first
    /// has a rank, the list holds two items and the second is empty.
    /// </summary>
    private IList<string> GetSegmentRanks(Segment segment, CategoryRank categoryRank)
    {
        var result = new List<string>();
        
        foreach (var cr in segment.ParentCategory.Segments)
        {
            var rank = categoryRank.GetSegmentRank(cr);
            if (rank is null)
            {
                result.Add(string.Empty);
            }
            else
            {
                string s;
                if (rank.Rank > 0 && rank.Status == PerformanceStatus.Active)
                {
                    s = rank.Rank.ToScbRank();
                }
                else
                {
                    s = OutputNames.GetInvalidResultMarkName(rank.Status, OutputDescriptionType.ShortWithParenthesis);
                }
            
                result.Add(s);
            }
        }

        return result;
    }
}
