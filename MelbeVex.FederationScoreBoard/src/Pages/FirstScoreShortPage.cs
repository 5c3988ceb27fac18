/*
 * Renders the scoreboard HTML page for one competitor's short-segment result. It ranks the
 * segment, picks out the requested competitor's entry and computes trimmed scores per program
 * component. It copies formatted totals, component scores and component names into a
 * FirstScoreShortModel and renders it with the "FirstScoreShortTemplate" Razor template. The
 * segment rule is taken from SegmentRuleFactory, used only while the model is built, and handed
 * back through Dispose before the asynchronous render starts.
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

public class FirstScoreShortPage : IFirstScoreShortPage
{
    public IOutputNames OutputNames { get; set; }

    public IProgramComponentsCalc ProgramComponentsCalc { get; set; }

    public IRazorTemplateService RazorTemplateService { get; set; }

    public ISegmentRankingCalc SegmentRankingCalc { get; set; }

    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    /// <summary>
    /// Returns a page with no Content, only the name, when the competitor has no entry in the
    /// segment ranking.
    /// </summary>
    public async Task<PageData> CreatePage(Infrastructure.DomainModel.Competition.Segment segment, int competitorId)
    {
        var pageData = new PageData();

        // FirstOrDefault yields null when the competitor has no ranking entry, which skips all
        // model building below.
        var rank = SegmentRankingCalc.CalculateRank(segment).FirstOrDefault(r => r.Competitor.Id.Equals(competitorId));

        if(rank != null)
        {
            var result = rank.CompetitorResult;
            var executedProgram = result.ExecutedProgram;
            // Scores are keyed by skating component, so a component the executed program lists but
            // the calculation left out falls back to the default in GetComponentResultOrDefault.
            var programComponentResults = ProgramComponentsCalc.CalculatedTrimmedScorePerComponent(executedProgram);
            // This one sorted list feeds both SkatingComponents and SkatingComponentNames, so the
            // score and the name at the same index belong to the same component.
            var sortedSkatingComponents = executedProgram.GetSortedSkatingComponents();
            // Every rule taken from the factory here is passed back to SegmentRuleFactory.Dispose
            // before rendering.
            var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            var competitor = rank.Competitor;
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            // Unlike the free page, this model has no total, total rank or season's best fields.
            var model = new FirstScoreShortModel
                        {
                            Rank = rank.Rank > 0 && rank.CompetitorResult.Status == PerformanceStatus.Active
                                ? rank.Rank.FormatRank()
                                : OutputNames.GetInvalidResultMarkName(rank.CompetitorResult.Status),
                            Name = competitor.SCBName(),
                            ShowNation = competitionSetting.PdfShowNation,
                            Noc = competitor.GetNocCode(),
                            ShowClub = competitionSetting.PdfShowClub,
                            Club = competitor.GetClubShort(),
							ClubName = competitor.GetClub(),
							ClubName2 = competitor.GetClub2(),
                            StartNumber = result.StartNumber,
                            SkatingComponents = sortedSkatingComponents.Select(component => GetComponentResultOrDefault(programComponentResults, component)).ToList(),
                            SkatingComponentNames = sortedSkatingComponents.Select(component => segmentRule.GetSkatingComponentNameFor(component)).ToList(),
                            Deduction = rank.TotalDeductions.FormatDeduction(),
                            TotalSegmentScore = rank.TotalScore.FormatScore(),
                            TechnicalElementScore = rank.TotalElementScore.FormatScore(),
                            ProgramComponentScore = rank.TotalComponentScore.FormatScore(),
                            SegmentName = segment.Name.ToUpper(CultureInfo.InvariantCulture)
                        };

            // The rule is released before rendering; the component names have already been copied
            // into the model.
            SegmentRuleFactory.Dispose(segmentRule);

            // The template name selects the short-segment layout; the free page passes its own
            // template and model type.
            var pageContent = await RazorTemplateService.CompileAsync("FirstScoreShortTemplate", model);
            pageData.Content = pageContent;
        }

        // The name is set whether or not Content was filled, so an unranked competitor still
        // produces a page named "scb.htm".
        pageData.Name = "scb.htm";

        return pageData;
    }

    /// <summary>
    /// A missing component appears as "0.00"; present values use the invariant culture.
    /// </summary>
    private static string GetComponentResultOrDefault(IReadOnlyDictionary<SkatingComponent, decimal> dictionary, SkatingComponent skatingComponent)
    {
        // A decimal keeps its stored scale when formatted, so 7.5m prints as "7.5" and 7.50m as
        // "7.50", while a missing component always prints "0.00".
        return dictionary.ContainsKey(skatingComponent) 
            ? dictionary[skatingComponent].ToString(CultureInfo.InvariantCulture)
            : "0.00";
    }
}
