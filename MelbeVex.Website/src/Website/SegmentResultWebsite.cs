/*
 * Renders a segment results page inside one database session. It loads the segment, fills a model
 * for each page part, runs four Razor templates one after another and joins their outputs into the
 * page content. The page name comes from the segment link, and the transaction is used only for
 * reading. The table rows come from a ranking calculation service, which the factory hands out and
 * takes back around the single CalculateRank call. All collaborators arrive through public
 * properties.
 */
namespace MelbeVex.Website.Website;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Extension;
using Helper;
using Infrastructure.BasicComponents;
using Infrastructure.Common;
using Infrastructure.Common.Calculation;
using Infrastructure.Common.Connections;
using Infrastructure.Common.NamesGenerators;
using Infrastructure.DomainModel.Competition;
using Infrastructure.DomainModel.Performance;
using Models;
using RazorEngine.Services;

/// <summary>
/// Builds the public results page for one segment: one row per competitor in ranking order, with
/// rank, element, component and total scores, deductions and an invalid-result mark where one is
/// set. The file name is the segment link without a suffix (for example "SEG005.htm").
/// </summary>
public class SegmentResultWebsite : ISegmentWebsite
{
    /// <summary>
    /// Set by property injection and used without null checks, so all seven must be assigned before
    /// CreateSegmentWebsite is called.
    /// </summary>
    public ILinkGenerator LinkGenerator { get; set; }
    public IOutputNames OutputNames { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }
    public IRazorTemplateService RazorTemplateService { get; set; }
    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
    public ISessionManager SessionManager { get; set; }
    public IStyleGenerator StyleGenerator { get; set; }

    public async Task<WebsiteResult> CreateSegmentWebsite(int segmentId)
    {
        var result = new WebsiteResult();
        // Every read of the segment, including those inside the model builders, runs while this
        // session and transaction are open.
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var segment = session.Load<Segment>(segmentId);

                // The file name depends only on the segment and the link type, never on the
                // rendered content.
                result.WebsiteName = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.SegmentResult);

                // The templates are awaited one at a time and joined in this order, giving page
                // start, header picture, results table and page end; the header picture template
                // takes no model.
                var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", BuildBeginWebsiteModel(segment));
                var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate");
                var results = await RazorTemplateService.CompileAsync("SegmentResultsTemplate", BuildSegmentResultsModel(segment));
                var endWebsite = await RazorTemplateService.CompileAsync("EndWebsiteTemplate", BuildEndWebsiteModel());

                result.WebsiteContent = beginWebsite + picture + results + endWebsite;

                // The session is only read from, so nothing is written back.
                tx.Rollback();
            }
        }

        return result;
    }

    /// <summary>
    /// Title joins the competition, category and segment names with " - ", e.g. "Spring Trophy -
    /// Ladies - Free Skating"; Year is the competition's start year formatted with the invariant
    /// culture.
    /// </summary>
    private static BeginWebsiteModel BuildBeginWebsiteModel(Segment segment)
    {
        var setting = segment.ParentCategory.ParentEvent.CompetitionSetting;
        var competitionName = setting.GetName();

        return new BeginWebsiteModel
        {
            Title = competitionName + " - " + segment.ParentCategory.Name + " - " + segment.Name,
            Year = setting.StartDate.Year.ToString(CultureInfo.InvariantCulture),
            Description = competitionName
        };
    }

    /// <summary>
    /// Both values come from the local clock at render time, so rendering an unchanged segment
    /// again still gives different page content.
    /// </summary>
    private static EndWebsiteModel BuildEndWebsiteModel()
    {
        var now = DateTime.Now;
        return new EndWebsiteModel
        {
            Copyright = now.Year.ToString(CultureInfo.InvariantCulture), LastUpdate = now.ToWebsiteDateWithTime()
        };
    }

    /// <summary>
    /// Competitors with an invalid-result mark show the mark instead of a rank and no scores.
    /// </summary>
    private SegmentResultsModel BuildSegmentResultsModel(Segment segment)
    {
        // The club and nation columns follow the competition setting's PDF visibility flags.
        var setting = segment.ParentCategory.ParentEvent.CompetitionSetting;
        var model = new SegmentResultsModel
        {
            ClassColor = StyleGenerator.GetHeaderStyle(segment),
            HeaderText = segment.ParentCategory.Name + " - " + segment.Name,
            IsSegmentNotFinished = !segment.IsFinished(),
            Results = [],
            ShowClub = setting.PdfShowClub,
            ShowNation = setting.PdfShowNation,
            SkatingComponentShortNames = new List<string>()
        };

        // The service goes back to the factory through Dispose as soon as the ranking is built,
        // before any row is formatted.
        var service = SegmentRankingCalcFactory.Create();
        var ranking = service.CalculateRank(segment, "Website Segment");
        SegmentRankingCalcFactory.Dispose(service);

        // A 1-based row counter passed to GetStyleClassLine; it advances for every ranked entry,
        // including entries with an invalid-result mark.
        var line = 1;
        foreach (var rank in ranking)
        {
            var competitor = rank.Competitor;
            // Any status other than Active counts as an invalid-result mark; the rank cell then
            // shows the mark's name from the PDF output descriptions instead of a formatted rank.
            var hasIrm = rank.Status != PerformanceStatus.Active;
            // StartNumber is null when the entry has no CompetitorResult; QualificationMarker is
            // "Q" only for Qualified, and it is set whether or not the entry has an invalid-result
            // mark.
            model.Results.Add(new ResultModel
            {
                Rank = hasIrm ? OutputNames.GetInvalidResultMarkName(rank.Status, OutputDescriptionType.PdfOutput) : rank.Rank.ToWebsiteRank(),
                FullName = PrintNamesGenerator.GetNameLongFrom(competitor),
                Noc = competitor.GetNocCode(),
                Club = competitor.GetClubShort(),
                ClubName = competitor.GetClub(),
                ClubName2 = competitor.GetClub2(),
                BiosLink = LinkGenerator.GetBiosLink(competitor),
                ActivateBiosLink = LinkGenerator.GetBiosLinkActivator(segment.ParentCategory.ParentEvent, competitor),
                ClassColor = StyleGenerator.GetStyleClassLine(segment, line),
                StartNumber = rank.CompetitorResult?.StartNumber.ToString(CultureInfo.InvariantCulture),
                TechnicalElementScore = hasIrm ? string.Empty : rank.TotalElementScore.ToWebsiteScore(),
                ProgramComponentScore = hasIrm ? string.Empty : rank.TotalComponentScore.ToWebsiteScore(),
                Deduction = hasIrm ? string.Empty : rank.TotalDeductions.ToWebsiteDeduction(),
                TotalSegmentScore = hasIrm ? string.Empty : rank.TotalScore.ToWebsiteScore(),
                QualificationMarker = rank.QualifiedForNextRound == QualificationMark.Qualified ? "Q" : string.Empty,
                SkatingComponents = new List<string>()
            });
            line++;
        }

        return model;
    }
}
