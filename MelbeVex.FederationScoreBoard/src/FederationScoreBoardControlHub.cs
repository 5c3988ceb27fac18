/*
 * Turns scoreboard control requests into HTML pages written to disk. Each handler that does work
 * returns an empty Response at once and finishes in a background task. That task opens a session
 * and transaction, loads the Segment, gets a page creator from PagesFactory, builds PageData and
 * hands the creator back through PagesFactory.Dispose. It then writes the page to two folders: the
 * event's SCB export folder and the SCB folder under wwwroot. Most screens then blank the timer
 * page, and the transaction is rolled back at the end. Before a full page is written,
 * WriteCompletePage makes sure the index page, stylesheet and frame templates exist in both
 * folders.
 */
using AutoMapper;

using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Pages;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MelbeVex.Infrastructure;

namespace MelbeVex.FederationScoreBoard;

[AuthorizeClients(Clients = "FullAccess")]
public class FederationScoreBoardControlHub : Hub, IScoreBoardControlHub
{
    #region consts

    /// <summary>
    /// Name of the subfolder used in both output places: below the event's short name in the export
    /// root, and below wwwroot.
    /// </summary>
    private const string SCB_FOLDER = "SCB";
    #endregion

    #region public properties

    /// <summary>
    /// Every handler that does work uses SessionManager and PagesFactory, so these must be set
    /// before the first request arrives.
    /// </summary>
    public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
    public ILoggingWrapper LoggingWrapper { get; set; }
    public IMapper Mapper { get; set; }
    public IScoreboardPagesFactory PagesFactory { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }
    public IRunSegmentCache RunSegmentCache { get; set; }
    public ISessionManager SessionManager { get; set; }

    #endregion

    public Response Clear(ClearRequest request)
    {
        // The Response is returned before the page is built or written, so the caller learns
        // nothing about when the page appears.
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    // The segment comes from RunSegmentCache, not from the request, so Clear
                    // always acts on the segment the cache holds as current.
                    var segment = session.Get<Segment>(RunSegmentCache.GetSegmentId());
                    // ClockOnly clears only the timer page; any other ClearType replaces the main
                    // page with an empty one and also blanks the timer page.
                    if (request.Clear == ClearType.ClockOnly)
                    {
                        await CreateEmptyTimePage(segment);
                    }
                    else
                    {
                        var pageCreator = PagesFactory.GetEmptyPage();
                        var pageData = await pageCreator.CreatePage();
                        // The creator goes back to the factory once its page data exists and
                        // before any file is written.
                        PagesFactory.Dispose(pageCreator);
                        await WriteCompletePage(pageData, segment);
                        await CreateEmptyTimePage(segment);
                    }

                    // The session is only read here, so the transaction is rolled back rather than
                    // committed.
                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(request.SegmentId);
                    var pageCreator = PagesFactory.GetWarmupGroupPage();
                    // Unlike most other screens, this one leaves the timer page as it is.
                    var pageData = await pageCreator.CreatePage(segment, request.WarmupGroupNumber);
                    PagesFactory.Dispose(pageCreator);
                    await WriteCompletePage(pageData, segment);

                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentAutomaticScreens(PresentAutomaticScreenRequest presentAutomaticScreenRequest)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(presentAutomaticScreenRequest.SegmentId);
                    // Only one of the three checks can match a given Screen. Any other Screen
                    // value writes nothing.
                    if (presentAutomaticScreenRequest.Screen == Screen.Officials)
                    {
                        var pageCreator = PagesFactory.GetSegmentTitlePage();
                        var pageData = await pageCreator.CreatePage(segment);
                        PagesFactory.Dispose(pageCreator);
                        await WriteCompletePage(pageData, segment);
                        await CreateEmptyTimePage(segment);
                    }

                    if (presentAutomaticScreenRequest.Screen == Screen.ResultAthlete)
                    {
                        var resultPageCreator = PagesFactory.GetResultPage();
                        // Competitor id 0 is the same value PresentResult passes when the cache
                        // holds no current competitor result.
                        var resultPageData = await resultPageCreator.CreatePage(segment, 0);
                        PagesFactory.Dispose(resultPageCreator);
                        await WriteCompletePage(resultPageData, segment);
                        await CreateEmptyTimePage(segment);
                    }

                    if (presentAutomaticScreenRequest.Screen == Screen.SegmentResult)
                    {
                        // This starts PresentResult's own background task with its own session.
                        // This task rolls back its transaction without waiting for that one.
                        PresentResult(new PresentResultRequest {SegmentId = presentAutomaticScreenRequest.SegmentId, Screen = presentAutomaticScreenRequest.Screen});
                    }

                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentIndividualAthlete(PresentIndividualAthleteRequest request)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    // Unlike Clear and PresentResult, the segment is fetched with Load here rather
                    // than Get.
                    var segment = session.Load<Segment>(request.SegmentId);
                    var presentSkaterPageCreator = PagesFactory.GetPresentSkaterPage();
                    var pageData = await presentSkaterPageCreator.CreatePage(segment, request.StartNumber);
                    PagesFactory.Dispose(presentSkaterPageCreator);
                    await WriteCompletePage(pageData, segment);
                    await CreateEmptyTimePage(segment);
                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentIndividualOfficials(PresentIndividualOfficialsRequest presentIndividualOfficialsRequest)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    var segment = session.Load<Segment>(presentIndividualOfficialsRequest.SegmentId);
                    var judgePageCreator = PagesFactory.GetJudgePage();
                    // The request's function values are mapped to nullable domain types. Each one,
                    // together with the person identifier and the open session, goes to the judge
                    // page creator.
                    var segmentOfficialFunction = Mapper.Map<SegmentOfficialFunction?>(presentIndividualOfficialsRequest.SegmentOfficialFunction);
                    var competitionOfficialFunction = Mapper.Map<OfficialFunction?>(presentIndividualOfficialsRequest.CompetitionOfficialFunction);
                    var pageData = await judgePageCreator.CreatePage(segment, competitionOfficialFunction, segmentOfficialFunction, presentIndividualOfficialsRequest.PersonIdentifier,
                        session);
                    PagesFactory.Dispose(judgePageCreator);
                    await WriteCompletePage(pageData, segment);
                    await CreateEmptyTimePage(segment);
                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentResult(PresentResultRequest request)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(request.SegmentId);
                    // A cached id of 0 means there is no current result. For 0, competitorResult
                    // stays null and competitorId becomes 0. For another id such as 57, the result
                    // is loaded and its entry's competitor id is used.
                    var resultId = RunSegmentCache.GetCurrentCompetitorResultId();
                    var competitorResult = resultId != 0 ? session.Load<CompetitorResult>(resultId) : null;
                    var competitorId = competitorResult?.Entry.Competitor.Id ?? 0;
                    switch (request.Screen)
                    {
                        case Screen.ResultAthlete:
                            // Only Short segments get the short first-score page; every other
                            // segment type gets the free version.
                            if (segment.SegmentType == Segment.Types.Short)
                            {
                                var firstScorePageCreator = PagesFactory.GetFirstScoreShortPage();
                                var pageData = await firstScorePageCreator.CreatePage(segment, competitorId);
                                PagesFactory.Dispose(firstScorePageCreator);
                                await WriteCompletePage(pageData, segment);
                                await CreateEmptyTimePage(segment);
                            }
                            else
                            {
                                var firstScoreFreePageCreator = PagesFactory.GetFirstScoreFreePage();
                                var pageData = await firstScoreFreePageCreator.CreatePage(segment, competitorId);
                                PagesFactory.Dispose(firstScoreFreePageCreator);
                                await WriteCompletePage(pageData, segment);
                                await CreateEmptyTimePage(segment);
                            }

                            break;
                        // Segment and intermediate results share the result page, built around the
                        // current competitor. Screen values not listed here write nothing.
                        case Screen.SegmentResult:
                        case Screen.IntermediateResults:
                            var intermediateResultPageCreator = PagesFactory.GetResultPage();
                            var intermediatePageData = await intermediateResultPageCreator.CreatePage(segment, competitorId);
                            PagesFactory.Dispose(intermediateResultPageCreator);
                            await WriteCompletePage(intermediatePageData, segment);
                            await CreateEmptyTimePage(segment);
                            break;
                    }

                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response PresentTeamResult(PresentResultTeamRequest request)
    {
        return new Response();
    }

    public Response ResendInitDataToScoreboard(Request request)
    {
        return new Response();
    }

    public Response ShowClock(ShowClockRequest request)
    {
        return new Response();
    }

    public Response ShowVictoryCeremony(PresentVictoryCeremonyRequest request)
    {
        Task.Run(async () =>
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    switch (request.PlaceToShow)
                    {
                        // The title page needs only the parent category's name, not a ranking.
                        case Place.Title:
                            var segment = session.Load<Segment>(request.SegmentId);
                            var pageCreator = PagesFactory.GetVictoryCeremonyPage();
                            var pageData = await pageCreator.CreatePage(segment.ParentCategory.Name);
                            PagesFactory.Dispose(pageCreator);
                            await WriteCompletePage(pageData, segment);
                            await CreateEmptyTimePage(segment);
                            break;

                        case Place.Gold:
                        case Place.Silver:
                        case Place.Bronze:
                            var medalSegment = session.Load<Segment>(request.SegmentId);
                            var medalCategory = medalSegment.ParentCategory;
                            // The ranking is calculated fresh for the segment's category each
                            // time, and the calculator is handed back right after use.
                            var medalRankCalc = CategoryRankCalcFactory.Create(medalSegment);
                            var medalRankList = medalRankCalc.CalculateRanking("Fed SCB: Victory Ceremony");
                            CategoryRankCalcFactory.Dispose(medalRankCalc);
                            // PlaceToShow is compared as an integer with each Rank. Tied
                            // competitors all appear on the page, and a place nobody holds gives
                            // an empty list.
                            var medalList = medalRankList.Where(r => r.Rank == (int) request.PlaceToShow)
                                .Select(r => r.Competitor);
                            var medalPageCreator = PagesFactory.GetMedalPage();
                            var medalPageData = await medalPageCreator.CreatePage(medalCategory.Name, request.PlaceToShow, medalList);
                            PagesFactory.Dispose(medalPageCreator);
                            await WriteCompletePage(medalPageData, medalSegment);
                            await CreateEmptyTimePage(medalSegment);
                            break;

                        case Place.Podium:
                            var podiumSegment = session.Load<Segment>(request.SegmentId);
                            var podiumCategory = podiumSegment.ParentCategory;
                            var podiumRankCalc = CategoryRankCalcFactory.Create(podiumSegment);
                            var podiumRankList = podiumRankCalc.CalculateRanking("Fed SCB: Victory Ceremony Podium");
                            CategoryRankCalcFactory.Dispose(podiumRankCalc);
                            // Ranks 1 to 3 are kept, so ties can yield more than three entries.
                            // They are ordered by SortOrder rather than by rank.
                            var podiumList = podiumRankList.Where(r => new[] {1, 2, 3}.Contains(r.Rank)).OrderBy(r => r.SortOrder);
                            var podiumPageCreator = PagesFactory.GetPodiumPage();
                            var podiumPageData = await podiumPageCreator.CreatePage(podiumCategory.Name, podiumList);
                            PagesFactory.Dispose(podiumPageCreator);
                            await WriteCompletePage(podiumPageData, podiumSegment);
                            await CreateEmptyTimePage(podiumSegment);
                            break;
                    }

                    await tx.RollbackAsync();
                }
            }
        );

        return new Response();
    }

    public Response UpdateScoreboardNames(UpdateScoreboardNamesRequest request)
    {
        return new Response();
    }

    public override Task OnConnectedAsync()
    {
        // Connections are logged at info level and disconnects at warning level. The disconnect
        // entry carries the exception, which can be null.
        LoggingWrapper.Info(this.GetLogMessage(ConnectionStatus.Connected));
        return base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        LoggingWrapper.Warn(this.GetLogMessage(ConnectionStatus.Disconnected, exception));
        return base.OnDisconnectedAsync(exception);
    }

    #region private methods

    /// <summary>
    /// Makes the folder self-contained. It creates a DefaultStyle subfolder holding the embedded
    /// fs_info.css, and copies that file up into the folder only when no fs_info.css is already
    /// there, so an edited stylesheet is kept. It also creates check3.htm and frame.htm from
    /// resources when they are missing.
    /// </summary>
    private void CheckDefaultStyleSheet(DirectoryInfo rootPath)
    {
        var styleFile = new FileInfo(Path.Combine(rootPath.FullName, "fs_info.css"));
        var defaultDir = new DirectoryInfo(Path.Combine(rootPath.FullName, "DefaultStyle"));
        var defaultFile = new FileInfo(Path.Combine(defaultDir.FullName, "fs_info.css"));
        if (!defaultDir.Exists)
        {
            defaultDir.Create();
        }

        // The test is for any .css file, not for fs_info.css itself. If DefaultStyle holds only
        // another.css, nothing is extracted, defaultFile does not exist and no stylesheet is
        // copied to the folder.
        if (defaultDir.GetFiles("*.css").Length == 0)
        {
            CreateFileFromResource(defaultFile.FullName, "fs_info.css");
        }

        if (!styleFile.Exists)
        {
            if (defaultFile.Exists)
            {
                File.Copy(defaultFile.FullName, styleFile.FullName);
            }
        }

        styleFile = new FileInfo(Path.Combine(rootPath.FullName, "check3.htm"));
        if (!styleFile.Exists)
        {
            CreateFileFromResource(styleFile.FullName, "check3.htm");
        }

        styleFile = new FileInfo(Path.Combine(rootPath.FullName, "frame.htm"));
        if (!styleFile.Exists)
        {
            CreateFileFromResource(styleFile.FullName, "frame.htm");
        }
    }

    /// <summary>
    /// Blanks the timer display by building a time page from an empty string and writing it without
    /// the index or template checks.
    /// </summary>
    private async Task CreateEmptyTimePage(Segment segment)
    {
        var timePageCreator = PagesFactory.GetTimePage();
        var pageData = await timePageCreator.CreatePage(string.Empty);
        PagesFactory.Dispose(timePageCreator);
        WriteTimePage(segment, pageData);
    }

    private static void CreateFileFromResource(string destinationFilePath, string fileName)
    {
        // Templates are embedded resources named by the Templates namespace prefix plus the file
        // name, for example "MelbeVex.FederationScoreBoard.Templates.frame.htm".
        Stream stream = Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("MelbeVex.FederationScoreBoard.Templates." + fileName);
        // CreateNew throws if the file already exists, so each caller checks first. If no resource
        // matches, stream is null and an empty file is still created.
        using (var fileStream = new FileStream(destinationFilePath, FileMode.CreateNew))
        {
            if (stream != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                stream.CopyTo(fileStream);
            }

            fileStream.Close();
        }
    }

    private DirectoryInfo GetScbExportPath(Segment segment)
    {
        // Gives root/eventShortName/SCB under the export root, creating the folder if needed, so
        // the same event always writes to the same folder.
        var scbExportPath = new DirectoryInfo(
            Path.Combine(
                ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(),
                segment.ParentCategory.ParentEvent.ShortName,
                SCB_FOLDER));
        if (!scbExportPath.Exists)
        {
            scbExportPath.Create();
        }

        return scbExportPath;
    }

    private DirectoryInfo GetScbServerPath()
    {
        // Gives root/wwwroot/SCB, the folder served to scoreboard clients. All events share this
        // one folder, so each write replaces the page of the same name whichever event produced
        // it.
        var scbServerPath = new DirectoryInfo(
            Path.Combine(
                ExportFolderNameCreator.GetRoot(),
                "wwwroot",
                SCB_FOLDER));
        if (!scbServerPath.Exists)
        {
            scbServerPath.Create();
        }

        return scbServerPath;
    }

    /// <summary>
    /// Writes the same page to both folders in the same order: index page if missing, then
    /// templates, then the page itself.
    /// </summary>
    private async Task WriteCompletePage(PageData data, Segment segment)
    {
        //to export folder
        var exportPath = GetScbExportPath(segment);
        // The match is on the exact name index.htm. A file named INDEX.HTM or index.html does not
        // count, and a new index page is generated.
        if (exportPath.GetFiles().FirstOrDefault(f => f.Name.Equals("index.htm")) == null)
        {
            var scbPageCreator = PagesFactory.GetIndexPage();
            var indexData = await scbPageCreator.CreatePage();
            PagesFactory.Dispose(scbPageCreator);
            ExportFolderNameCreator.WriteFile(exportPath.FullName, indexData.Name, indexData.Content);
        }

        // Templates are checked on every page write, but only files that are missing are created.
        CheckDefaultStyleSheet(exportPath);
        ExportFolderNameCreator.WriteFile(exportPath.FullName, data.Name, data.Content);
        //to scb server
        var rootPath = GetScbServerPath();
        if (rootPath.GetFiles().FirstOrDefault(f => f.Name.Equals("index.htm")) == null)
        {
            var scbPageCreator = PagesFactory.GetIndexPage();
            var indexData = await scbPageCreator.CreatePage();
            PagesFactory.Dispose(scbPageCreator);
            ExportFolderNameCreator.WriteFile(rootPath.FullName, indexData.Name, indexData.Content);
        }

        CheckDefaultStyleSheet(rootPath);
        ExportFolderNameCreator.WriteFile(rootPath.FullName, data.Name, data.Content);
    }

    /// <summary>
    /// Writes only the timer page to both folders. It skips the index and template checks that
    /// WriteCompletePage performs.
    /// </summary>
    private void WriteTimePage(Segment segment, PageData data)
    {
        //to export folder (time only)
        var exportPath = GetScbExportPath(segment);
        ExportFolderNameCreator.WriteFile(exportPath.FullName, data.Name, data.Content);
        //to scb server (time only)
        var rootPath = GetScbServerPath();
        ExportFolderNameCreator.WriteFile(rootPath.FullName, data.Name, data.Content);
    }

    #endregion
}
