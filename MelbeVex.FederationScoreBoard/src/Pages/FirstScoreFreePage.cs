/*
 * Builds the scoreboard page for one competitor of a segment. It ranks the whole segment, picks
 * that competitor's entry, and gathers the trimmed component scores, the component order and the
 * component names from the segment rule. These fill a FirstScoreFreeModel, which is rendered with
 * "FirstScoreFreeTemplate". The rule taken from SegmentRuleFactory is handed back through Dispose
 * once the model is built. When the competitor has no rank entry, nothing is rendered, so Content
 * stays null while Name is still "scb.htm".
 */
using System.Globalization;
using System.Linq;
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using NHibernate;

namespace MelbeVex.FederationScoreBoard.Pages;

public class FirstScoreFreePage : IFirstScoreFreePage
{
    public IOutputNames OutputNames { get; set; }

    public IProgramComponentsCalc ProgramComponentsCalc { get; set; }

    public IRazorTemplateService RazorTemplateService { get; set; }

    public ISegmentRankingCalc SegmentRankingCalc { get; set; }

    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    public async Task<PageData> CreatePage(Infrastructure.DomainModel.Competition.Segment segment, int competitorId)
    {
        var pageData = new PageData();

        // Ranks every competitor in the segment and keeps only the entry whose competitor Id
        // equals competitorId. The result is null when that competitor has no entry.
        var rank = SegmentRankingCalc.CalculateRank(segment).FirstOrDefault(r => r.Competitor.Id.Equals(competitorId));

        if (rank != null)
        {
            var competitorResult = rank.CompetitorResult;
            var competitor = rank.Competitor;
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var executedProgram = competitorResult.ExecutedProgram;
            // Holds the trimmed score per component, keyed by SkatingComponent. Components missing
            // from it are shown as "0.00" through GetComponentResultOrDefault.
            var programComponentResults = ProgramComponentsCalc.CalculatedTrimmedScorePerComponent(executedProgram);
            // This one order drives both SkatingComponents and SkatingComponentNames, so the two
            // lists line up index by index.
            var sortedSkatingComponents = executedProgram.GetSortedSkatingComponents();
            var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            // Rank shows a formatted place only when it is positive and the performance is active;
            // otherwise it shows the status's invalid-result mark. TotalRank checks only the
            // status, so an active result with rank 0 is still formatted as a place there.
            // PreviousSeasonsBest becomes null when the competitor has no Statistic.
            var model = new FirstScoreFreeModel
                        {
                            Rank = rank.Rank > 0 && rank.CompetitorResult.Status == PerformanceStatus.Active
                                ? rank.Rank.FormatRank()
                                : OutputNames.GetInvalidResultMarkName(rank.CompetitorResult.Status),
                            Name = competitor.SCBName(),
                            Noc = competitor.GetNocCode(),
                            ShowNation = competitionSetting.PdfShowNation,
                            Club = competitor.GetClubShort(),
							ClubName = competitor.GetClub(),
							ClubName2 = competitor.GetClub2(),
							ShowClub = competitionSetting.PdfShowClub,
                            StartNumber = competitorResult.StartNumber,
                            SkatingComponents = sortedSkatingComponents.Select(component => GetComponentResultOrDefault(programComponentResults, component)).ToList(),
                            Deduction = rank.TotalDeductions.FormatDeduction(),
                            TotalSegmentScore = rank.TotalScore.FormatScore(),
                            TechnicalElementScore = rank.TotalElementScore.FormatScore(),
                            ProgramComponentScore = rank.TotalComponentScore.FormatScore(),
                            SegmentName = segment.Name.ToUpper(CultureInfo.InvariantCulture),
                            TotalScore = rank.TotalScore.FormatScore(),
                            TotalRank = competitorResult.Status == PerformanceStatus.Active
                                ? rank.Rank.FormatRank()
                                : OutputNames.GetInvalidResultMarkName(competitorResult.Status),
                            HasNewSeasonsBest = rank.BestPerformance.NewSeasonBest,
                            PreviousSeasonsBest = competitor.Statistic?.SeasonBestTotal.FormatScore(),
                            SkatingComponentNames = sortedSkatingComponents.Select(component => segmentRule.GetSkatingComponentNameFor(component)).ToList()
                        };

            // Safe at this point because ToList has already run every segmentRule name lookup
            // above, so the rule is no longer used.
            SegmentRuleFactory.Dispose(segmentRule);

            var pageContent = await RazorTemplateService.CompileAsync("FirstScoreFreeTemplate", model);
            pageData.Content = pageContent;
        }

        pageData.Name = "scb.htm";

        return pageData;
    }

    /// <summary>
    /// Formats a present value with the invariant culture, so it always uses a decimal point. It
    /// keeps the decimal's own scale: 7.50m prints "7.50" and 7.5m prints "7.5". A missing
    /// component always gives the fixed "0.00".
    /// </summary>
    private static string GetComponentResultOrDefault(IReadOnlyDictionary<SkatingComponent, decimal> dictionary, SkatingComponent skatingComponent)
    {
        return dictionary.ContainsKey(skatingComponent) 
            ? dictionary[skatingComponent].ToString(CultureInfo.InvariantCulture)
            : "0.00";
    }
}
