/*
 * Builds the HTML results page for one category, showing the standings after the last finished
 * segment. CreateCategoryWebsite loads the category and builds an EntriesModel through
 * BuildCurrentStandingsModel. That model is rendered into the page body, and an optional legend of
 * result marks is placed between header and footer. BuildCurrentStandingsModel chooses between two
 * paths. Once a later segment is finished, it uses the category ranking
 * (GetEntriesAfterFirstSegment). When only the first segment is finished, it uses that segment's
 * ranking (GetEntriesForFirstSegment). Both paths fill the shared model's Entries and
 * LegendEntries, and the legend only grows as rows are added.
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
using Infrastructure.DomainModel.Athletes;
using Infrastructure.DomainModel.Competition;
using Infrastructure.DomainModel.Performance;
using Models;
using RazorEngine.Services;

public class CategoryResultWebsite : ICategoryWebsite
{
    public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
    public ILinkGenerator LinkGenerator { get; set; }
    public IOutputNames OutputNames { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }
    public IRazorTemplateService RazorTemplateService { get; set; }
    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
    public ISessionManager SessionManager { get; set; }
    public IStyleGenerator StyleGenerator { get; set; }

    public async Task<WebsiteResult> CreateCategoryWebsite(int categoryId)
    {
        string websiteName;
        string website;
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<Category>(categoryId);

                websiteName = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Results);

                var begin = BuildBeginWebsiteModel(category);
                var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", begin);

                var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate");

                var standingsModel = BuildCurrentStandingsModel(category);
                var entries = await RazorTemplateService.CompileAsync("CategoryResultTemplate", standingsModel);
                // The legend template is compiled only when some row added a legend entry;
                // otherwise the empty string keeps the page from showing an empty legend.
                var legend = standingsModel.LegendEntries.Count > 0
                    ? await RazorTemplateService.CompileAsync(
                        "CategoryResultLegendTemplate", standingsModel) : "";

                var end = BuildEndWebsiteModel();
                var endWebsite = await RazorTemplateService.CompileAsync("EndWebsiteTemplate", end);

                website = beginWebsite + picture + entries + legend + endWebsite;

                // Nothing is changed through the session, so the transaction is rolled back.
                tx.Rollback();
            }
        }

        return new WebsiteResult {WebsiteContent = website, WebsiteName = websiteName};
    }

    /// <summary>
    /// Builds one table row. The counter drives the row style, and the "Final Not Reached" text is
    /// always set, while showFinalNotReached decides whether the row displays it.
    /// </summary>
    private EntryModel AddEntryModel(Competitor competitor, Category category, int counter, string totalRank,
        string totalScore, IList<string> segmentRanks, bool showFinalNotReached)
    {
        return new EntryModel
        {
            Noc = competitor.GetNocCode(),
            NationFlagLink = LinkGenerator.GetNocImageLink(competitor.GetNocCode()),
            BiosLink = LinkGenerator.GetBiosLink(competitor),
            ActivateBiosLink = LinkGenerator.GetBiosLinkActivator(category.ParentEvent, competitor),
            FullName = PrintNamesGenerator.GetNameLongFrom(competitor),
            TotalRank = totalRank,
            TotalResult = totalScore,
            SegmentRanks = segmentRanks,
            ClassColor = StyleGenerator.GetStyleClassLine(category, counter),
            ShowFinalNotReached = showFinalNotReached,
            FinalNotReached = "Final Not Reached",
            Club = competitor.GetClubShort(),
            ClubName = competitor.GetClub(),
            ClubName2 = competitor.GetClub2()
        };
    }

    private static BeginWebsiteModel BuildBeginWebsiteModel(Category category)
    {
        var event0 = category.ParentEvent;
        var setting = event0.CompetitionSetting;
        var competitionName = setting.GetName();

        // Unlike the entries page, the separator is always added here, so an empty competition
        // name yields a title such as " - Juniors".
        return new BeginWebsiteModel
        {
            Title = competitionName + " - " + category.Name,
            Year = setting.StartDate.Year.ToString(CultureInfo.InvariantCulture),
            Description = competitionName
        };
    }

    /// <summary>
    /// The model always gets one short name per segment, in category order, so the column headers
    /// exist even when no rows are added.
    /// </summary>
    private EntriesModel BuildCurrentStandingsModel(Category category)
    {
        var setting = category.ParentEvent.CompetitionSetting;
        var model = new EntriesModel
        {
            HeaderText = category.Name,
            ClassColor = StyleGenerator.GetHeaderStyle(category),
            Entries = [],
            LegendEntries = [],
            ShowClub = setting.PdfShowClub,
            ShowNation = setting.PdfShowNation,
            ShortNames = []
        };

        foreach (var segment in category.Segments)
        {
            model.ShortNames.Add(segment.GetDefaultShortName());
        }

        // While the first segment is unfinished, the model is returned with headers only and no
        // entries or legend.
        var firstSegment = category.GetFirstSegment();
        if (firstSegment != null && !firstSegment.IsFinished())
        {
            return model;
        }

        var lastSegment = category.GetLastFinishedSegment();
        // When a later segment is the last finished one, the category ranking is used. If the last
        // finished segment is the first one, the single-segment ranking is used. When both are
        // null, Equals returns true and the null check adds no rows.
        if (!Equals(lastSegment, firstSegment))
        {
            GetEntriesAfterFirstSegment(lastSegment, model);
        }
        else if (firstSegment != null)
        {
            GetEntriesForFirstSegment(firstSegment, model);
        }

        return model;
    }

    private static EndWebsiteModel BuildEndWebsiteModel()
    {
        var now = DateTime.Now;
        return new EndWebsiteModel
        {
            Copyright = now.Year.ToString(CultureInfo.InvariantCulture), LastUpdate = now.ToWebsiteDateWithTime()
        };
    }

    /// <summary>
    /// Only the three listed statuses have a long legend text; any other status gives an empty
    /// string.
    /// </summary>
    private static string ConvertToLongIrm(PerformanceStatus entryStatus)
    {
        switch (entryStatus)
        {
            case PerformanceStatus.Disqualified:
                return "Disqualified";

            case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                return "Disqualified for unsportsmanlike";

            case PerformanceStatus.WithDrawn:
                return "Withdrawn";

            default:
                return "";
        }
    }

    /// <summary>
    /// Holds only in a segment that qualifies some competitors. For example, with NumberQualified
    /// 24, an active competitor without the Qualified mark gives true. With NumberQualified 0 the
    /// result is always false.
    /// </summary>
    private static bool FinalNotReached(SegmentRank segmentRank)
    {
        return segmentRank.Segment.NumberQualified > 0 &&
               segmentRank.QualifiedForNextRound != QualificationMark.Qualified &&
               segmentRank.Status == PerformanceStatus.Active;
    }

    private void GetEntriesAfterFirstSegment(Segment currentSegment, EntriesModel model)
    {
        // The service is handed back to its factory right after the ranking is calculated, before
        // the rows are built.
        var service = CategoryRankCalcFactory.Create(currentSegment);
        var ranking = service.CalculateRanking("Website Category");
        CategoryRankCalcFactory.Dispose(service);
        var counter = 1;
        // Shared across all rows, so under the newer seasons only one row in the whole table gets
        // the flag.
        var finalNotReachedGiven = false;
        foreach (var rank in ranking)
        {
            var score = rank.Score.ToWebsiteScore();
            var showFinalNotReached = false;
            var irmFound = false;
            var totalRank = string.Empty;
            var segmentRanks = new List<string>();
            // Each row gets one cell per category segment; a segment without a segment rank gives
            // an empty cell.
            foreach (var segment in rank.Category.Segments)
            {
                var segmentRank = rank.GetSegmentRank(segment);
                string finalRank;
                if (segmentRank != null)
                {
                    // totalRank is rewritten for every segment that has a rank, so the last such
                    // segment decides it. If the first segment is active but the second has a
                    // result mark, the row shows the mark name instead of the overall rank.
                    if (segmentRank.Rank > 0 && segmentRank.Status == PerformanceStatus.Active)
                    {
                        totalRank = rank.Rank.ToWebsiteRank();
                    }
                    else
                    {
                        totalRank = OutputNames.GetInvalidResultMarkName(segmentRank.Status, OutputDescriptionType.PdfOutput);
                        irmFound = true;
                        var shortIrm = segmentRank.Status.GetDescription();
                        var longIrm = ConvertToLongIrm(segmentRank.Status);
                        var legendEntry = new LegendEntryModel {IrmShort = shortIrm, IrmLong = longIrm};
                        if (!model.LegendEntries.Contains(legendEntry))
                        {
                            model.LegendEntries.Add(legendEntry);
                        }
                    }

                    // Seasons below Season1819 replace rank and score with "Final Not Reached" and
                    // add it to the legend; later values set a flag on the first such row only.
                    if (segmentRank.Segment.ParentCategory.ParentEvent.CompetitionSetting.Season < Season.Season1819)
                    {
                        if (FinalNotReached(segmentRank))
                        {
                            totalRank = string.Empty;
                            score = "Final Not Reached";

                            var legendEntry = new LegendEntryModel
                            {
                                IrmShort = score, IrmLong = "Final Not Reached"
                            };
                            if (!model.LegendEntries.Contains(legendEntry))
                            {
                                model.LegendEntries.Add(legendEntry);
                            }
                        }
                    }
                    else
                    {
                        if (FinalNotReached(segmentRank) && !finalNotReachedGiven)
                        {
                            showFinalNotReached = true;
                            finalNotReachedGiven = true;
                        }
                    }

                    // irmFound stays true for the rest of this row once set. After a segment with
                    // a result mark, that cell and all later segment cells are blank even if a
                    // later segment is active.
                    finalRank = segmentRank.Rank > 0 ? irmFound ? string.Empty : segmentRank.Rank.ToWebsiteRank() : string.Empty;
                    segmentRanks.Add(finalRank);
                }
                else
                {
                    segmentRanks.Add(string.Empty);
                }
            }

            // The score is shown only for an active entry with a positive score. For older seasons
            // this can be the "Final Not Reached" text set above.
            var finalScore = rank.Score > 0 && rank.EntryStatus == EntryStatus.Active ? score : string.Empty;
            var entry = AddEntryModel(
                rank.Competitor, currentSegment.ParentCategory, counter, totalRank, finalScore, segmentRanks,
                showFinalNotReached);
            model.Entries.Add(entry);
            counter++;
        }
    }

    private void GetEntriesForFirstSegment(Segment firstSegment, EntriesModel model)
    {
        var service = SegmentRankingCalcFactory.Create();
        var ranking = service.CalculateRank(firstSegment);
        SegmentRankingCalcFactory.Dispose(service);
        var counter = 1;
        var finalNotReachedGiven = false;
        var numberOfSegments = firstSegment.ParentCategory.Segments.Count;
        foreach (var rank in ranking)
        {
            // The first value tells whether the competitor has a result mark. The second holds
            // either the formatted rank or the short mark, which is also added to the legend.
            var (irmFound, showRankOrIrm) = GetRankOrIrm(rank, model);
            var score = rank.TotalScore.ToWebsiteScore();
            var showFinalNotReached = false;
            if (rank.Segment.ParentCategory.ParentEvent.CompetitionSetting.Season < Season.Season1819)
            {
                if (FinalNotReached(rank))
                {
                    showRankOrIrm = string.Empty;
                    score = "Final Not Reached";

                    var legendEntry = new LegendEntryModel
                    {
                        IrmShort = score, IrmLong = "Final Not Reached"
                    };
                    if (!model.LegendEntries.Contains(legendEntry))
                    {
                        model.LegendEntries.Add(legendEntry);
                    }
                }
            }
            else
            {
                if (FinalNotReached(rank) && !finalNotReachedGiven)
                {
                    showFinalNotReached = true;
                    finalNotReachedGiven = true;
                }
            }

            // A result mark blanks both score and rank, and a zero score or rank also gives an
            // empty cell.
            var finalScore = rank.TotalScore > 0 ? irmFound ? string.Empty : score : string.Empty;
            var finalRank = rank.Rank > 0 ? irmFound ? string.Empty : rank.Rank.ToWebsiteRank() : string.Empty;
            // The first cell holds the first-segment rank, and empty cells pad the row to the
            // segment count. For example, three segments give [rank, "", ""], which matches the
            // ShortNames columns.
            var segmentRanks = new List<string> {finalRank};
            for (var i = 1; i < numberOfSegments; i++)
            {
                segmentRanks.Add(string.Empty);
            }
            var entry = AddEntryModel(
                rank.Competitor, firstSegment.ParentCategory, counter, showRankOrIrm, finalScore, segmentRanks,
                showFinalNotReached);
            model.Entries.Add(entry);
            counter++;
        }
    }

    /// <summary>
    /// A null rank gives (false, ""). A result without a mark gives (false, formatted rank).
    /// Otherwise the short status description is returned with true, and its legend entry is added
    /// unless Contains already finds it.
    /// </summary>
    private static Tuple<bool, string> GetRankOrIrm(SegmentRank segmentRank, EntriesModel model)
    {
        if (segmentRank == null)
        {
            return new Tuple<bool, string>(false, "");
        }

        if (!segmentRank.CompetitorResult.HasIrm())
        {
            return new Tuple<bool, string>(false, segmentRank.Rank.ToWebsiteRank());
        }

        var shortIrm = segmentRank.Status.GetDescription();

        var longIrm = ConvertToLongIrm(segmentRank.Status);

        var legendEntry = new LegendEntryModel {IrmShort = shortIrm, IrmLong = longIrm};
        if (!model.LegendEntries.Contains(legendEntry))
        {
            model.LegendEntries.Add(legendEntry);
        }

        return new Tuple<bool, string>(true, shortIrm);
    }
}
