/*
 * Generates competition HTML pages, writes them to disk and stores where they go. The create
 * methods start a background task that opens an NHibernate session, loads the competition,
 * category or segment, asks WebsiteFactory for a generator of the requested WebsiteType, awaits
 * its WebsiteResult, hands the generator back to the factory and passes name and content to
 * WriteHtmlToFolder. That writer acts only after a MainBackupChanged event has set main mode, and
 * targets the folder from app settings or, when none is set, an HTML folder under the export root.
 * The settings methods read and save that folder and a per-competition bios-link flag.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Website;
using MelbeVex.Infrastructure.Event.Connections;
using NHibernate;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Website;

namespace MelbeVex.Website.Website
{
    /// <summary>
    /// Output of one generator: the HTML text and the file name WriteHtmlToFolder writes it under.
    /// </summary>
    public class WebsiteResult
    {
        public string WebsiteContent { get; set; }
        public string WebsiteName { get; set; }
    }

    public class WebsiteService
    {
        #region Constants

        /// <summary>
        /// Subfolder under the export root, used when no website folder is configured.
        /// </summary>
        private const string HTML_FOLDER = "HTML";
        /// <summary>
        /// App-settings key for the target folder, read by GetWebsiteSettings and written by
        /// SaveWebsiteSettings.
        /// </summary>
        private const string WEBSITE_FOLDER_LOCATION = "WebsiteFolderLocation";

        #endregion Constants

        /// <summary>
        /// Starts false, so no page is written until a MainBackupChanged event delivers true.
        /// </summary>
        private bool _isMainMode;

        /// <summary>
        /// These are assigned after construction and used without null checks, so all four must be
        /// set before any method below is called.
        /// </summary>
        public IConfigurationHelper ConfigurationHelper { get; set; }
        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
        public ISessionManager SessionManager { get; set; }
        public IWebsiteFactory WebsiteFactory { get; set; }

        public WebsiteService(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
        }

        #region Public

        /// <summary>
        /// Creates the websites for all from the competition setting.
        /// </summary>
        /// <param name="request">request with needed information</param>
        public Response CreateAllWebsites(CreateAllWebsitesRequest request)
        {
            // The task is not awaited: the empty Response returns at once, before any page is
            // written, and an exception inside the task never reaches the caller.
            Task.Run(async () =>
            {
                using var session = SessionManager.GetSession();
                // Session and transaction stay open for the whole run so lazy navigation such as
                // CompetitionSetting and Segments can load.
                using var tx = session.BeginTransaction();
                // Get returns null for an unknown id, and the run would then fail inside the task
                // at its first use of competition.
                var competition = session.Get<Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionEventId);
                // Pages are produced one at a time in a fixed order: index, then for each category
                // its entries and results, then for each of its segments the officials and
                // results.
                await CreateIndexWebsite(competition);
                foreach (var category in competition.CompetitionSetting.GetAllCategories())
                {
                    await CreateCategoryWebsite(competition, category.Id, WebsiteType.CategoryEntries);
                    await CreateCategoryWebsite(competition, category.Id, WebsiteType.CategoryResults);
                    foreach (var segment in category.Segments)
                    {
                        await CreateSegmentWebsite(competition, segment.Id, WebsiteType.SegmentOfficials);
                        await CreateSegmentWebsite(competition, segment.Id, WebsiteType.SegmentResults);
                    }
                }
                // Team results are made only when the setting returns a team competition, whose Id
                // is passed as the competition-event id parameter.
                var teamCompetition = competition.CompetitionSetting.GetTeamCompetition();
                if (teamCompetition != null)
                {
                    await CreateCompetitionWebsite(competition, teamCompetition.Id, WebsiteType.TeamResults);
                }

                // Rolling back ends the transaction without saving, as the run only reads.
                await tx.RollbackAsync();
            });

            return new Response();
        }

        /// <summary>
        /// Creates the websites for the given type.
        /// </summary>
        /// <param name="request">request with needed information</param>
        /// <returns>response</returns>
        public Response CreateWebsite(CreateWebsiteRequest request)
        {
            // Same pattern as CreateAllWebsites: the Response says nothing about whether the page
            // was produced.
            Task.Run(async () =>
            {
                using var session = SessionManager.GetSession();
                using var tx = session.BeginTransaction();
                // Starts as an empty result, so the default branch leaves name and content null;
                // they still go to WriteHtmlToFolder together with a null competition.
                var websiteResult = new WebsiteResult();
                Infrastructure.DomainModel.Competition.CompetitionEvent competition;
                switch (request.WebsiteType)
                {
                    case WebsiteType.SegmentOfficials:
                        // The segment is loaded only to reach its competition through
                        // ParentCategory.ParentEvent, which picks the output folder; the generator
                        // itself receives just the id.
                        var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                        competition = segment.ParentCategory.ParentEvent;
                        var segmentOfficialWebsite = WebsiteFactory.GetSegmentWebsite(request.WebsiteType);
                        websiteResult = await segmentOfficialWebsite.CreateSegmentWebsite(request.SegmentId);
                        // Each branch hands its generator back to the factory once its page is
                        // built.
                        WebsiteFactory.Dispose(segmentOfficialWebsite);
                        break;
                    case WebsiteType.SegmentResults:
                        // Reuses the segment variable declared in the previous case, since all
                        // cases of a switch share one scope.
                        segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                        competition = segment.ParentCategory.ParentEvent;
                        var segmentResultWebsite = WebsiteFactory.GetSegmentWebsite(request.WebsiteType);
                        websiteResult = await segmentResultWebsite.CreateSegmentWebsite(request.SegmentId);
                        WebsiteFactory.Dispose(segmentResultWebsite);
                        break;
                    case WebsiteType.CategoryEntries:
                        // Category pages take their competition from the category's ParentEvent.
                        var category = session.Get<Infrastructure.DomainModel.Competition.Category>(request.CategoryId);
                        competition = category.ParentEvent;
                        var entryWebsite = WebsiteFactory.GetCategoryWebsite(request.WebsiteType);
                        websiteResult = await entryWebsite.CreateCategoryWebsite(request.CategoryId);
                        WebsiteFactory.Dispose(entryWebsite);
                        break;
                    case WebsiteType.CategoryResults:
                        category = session.Get<Infrastructure.DomainModel.Competition.Category>(request.CategoryId);
                        competition = category.ParentEvent;
                        var resultWebsite = WebsiteFactory.GetCategoryWebsite(request.WebsiteType);
                        websiteResult = await resultWebsite.CreateCategoryWebsite(request.CategoryId);
                        WebsiteFactory.Dispose(resultWebsite);
                        break;
                    case WebsiteType.TeamResults:
                        // Team results and index pages load the competition directly from
                        // CompetitionEventId.
                        competition = session.Get<Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionEventId);
                        var teamResultWebsite = WebsiteFactory.GetCompetitionWebsite(request.WebsiteType);
                        websiteResult = await teamResultWebsite.CreateCompetitionWebsite(request.CompetitionEventId);
                        WebsiteFactory.Dispose(teamResultWebsite);
                        break;
                    case WebsiteType.Index:
                        competition = session.Get<Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionEventId);
                        var indexWebsite = WebsiteFactory.GetIndexWebsite(request.WebsiteType);
                        // The index generator takes no id; the competition loaded above serves
                        // only to pick the output folder.
                        websiteResult = await indexWebsite.CreateWebsite();
                        WebsiteFactory.Dispose(indexWebsite);
                        break;
                    default:
                        competition = null;
                        break;
                }
                var websiteContent = websiteResult.WebsiteContent;
                var websiteName = websiteResult.WebsiteName;
                WriteHtmlToFolder(competition, websiteName, websiteContent);
                await tx.RollbackAsync();
            });

            return new Response();
        }

        /// <summary>
        /// Gets the website compeition settings.
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>settings with competition base information</returns>
        public WebsiteCompetitionSettingsResponse GetWebsiteCompetitionSettings(GetWebsiteCompetitionSettingsRequest request)
        {
            var response = new WebsiteCompetitionSettingsResponse();
            using (var session = SessionManager.GetSession())
            {
                using (var tx = session.BeginTransaction())
                {
                    // Load returns a proxy without a query; a missing id only surfaces as an
                    // exception when CompetitionSetting is first read on the next line.
                    var competition = session.Load<Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionId);
                    // A missing Website setting reads as false: a null Website gives null, and
                    // null == true is false.
                    response.BiosLinkActivator = competition.CompetitionSetting.Website?.BiosLinkActivator == true;
                    // Nothing is changed, so the transaction is rolled back.
                    tx.Rollback();
                }
            }
            return response;
        }

        /// <summary>
        /// Gets the website settings from base class.
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>settings with website base information</returns>
        public WebsiteSettingsResponse GetWebsiteSettings(Request request)
        {
            // The request is ignored; the folder may be null or empty, which WriteHtmlToFolder
            // treats as a signal to use the export root.
            return new WebsiteSettingsResponse
                       {
                           WebsiteFolder = ConfigurationHelper.GetAppSettings(WEBSITE_FOLDER_LOCATION)
                       };
        }

        /// <summary>
        /// Saves the website settings for a competition.
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>response</returns>
        public Response SaveWebsiteCompetitionSettings(SaveWebsiteCompetitionSettingsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var tx = session.BeginTransaction())
                {
                    var competition = session.Load<Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionId);
                    var competitionSetting = competition.CompetitionSetting;
                    // The Website setting is created on first save and linked to the competition
                    // setting; later saves reuse it.
                    competitionSetting.Website ??= new WebsiteCompetition(competition.CompetitionSetting);
                    competition.CompetitionSetting.Website.BiosLinkActivator = request.BiosLinkActivator;
                    // Unlike the read methods this one commits, so NHibernate flushes the change.
                    tx.Commit();
                }
            }
            return new Response();
        }

        /// <summary>
        /// Saves the website settings to the base class.
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>response with success or error message</returns>
        public SaveWebsiteSettingsResponse SaveWebsiteSettings(SaveWebsiteSettingsRequest request)
        {
            // The folder is stored and saved before it is checked, so an unreachable folder is
            // still kept and only reported in the response.
            ConfigurationHelper.ChangeAppSettings(WEBSITE_FOLDER_LOCATION, request.WebsiteFolder);
            ConfigurationHelper.Save();
            return CheckWritePermissions(request.WebsiteFolder);
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Checks the write permissions.
        /// </summary>
        /// <param name="directoryPath">Path to directory.</param>
        /// <returns>response with success or error message</returns>
        private static SaveWebsiteSettingsResponse CheckWritePermissions(string directoryPath)
        {
            // The response starts as accessible, and each failing check below switches that off
            // and adds an error message.
            var response = new SaveWebsiteSettingsResponse { WebsiteFolder = directoryPath, IsRemoteFolderAccessible = true };

            // DirectoryInfo throws for a null or empty path before the try block, so that
            // exception reaches the caller instead of the response.
            var directoryInfo = new DirectoryInfo(directoryPath);
            if (!directoryInfo.Exists)
            {
                response.IsRemoteFolderAccessible = false;
                response.HasErrors = true;
                response.ErrorMessage = "Folder not exists!";
                return response;
            }
            try
            {
                // Writing and deleting a randomly named file tests real write and delete rights
                // rather than reading permission settings.
                var path = Path.Combine(directoryPath, Path.GetRandomFileName());
                File.WriteAllText(path, "test");
                File.Delete(path);
            }
            catch (UnauthorizedAccessException)
            {
                // Access denial gets a fixed message; other failures below pass the exception's
                // own message through.
                response.HasErrors = true;
                response.ErrorMessage = "No permissions to write into specified folder.";
                response.IsRemoteFolderAccessible = false;
            }
            catch (Exception ex)
            {
                // If the write succeeds but the delete fails, the probe file stays behind and the
                // folder is still reported as not accessible.
                response.HasErrors = true;
                response.ErrorMessage = ex.Message;
                response.IsRemoteFolderAccessible = false;
            }
            return response;
        }

        /// <summary>
        /// Creates the category website.
        /// </summary>
        /// <param name="competitionEvent">competition event</param>
        /// <param name="categoryId">category identifier</param>
        /// <param name="websiteType">type of the website.</param>
        /// <returns>Task</returns>
        private async Task CreateCategoryWebsite(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent, int categoryId, WebsiteType websiteType)
        {
            // Each helper follows one pattern: get a generator for the type from the factory,
            // await its page, hand the generator back, then write the page into the competition's
            // folder.
            var factoryResult = WebsiteFactory.GetCategoryWebsite(websiteType);
            var result = await factoryResult.CreateCategoryWebsite(categoryId);
            WebsiteFactory.Dispose(factoryResult);
            var websiteContent = result.WebsiteContent;
            var websiteName = result.WebsiteName;
            WriteHtmlToFolder(competitionEvent, websiteName, websiteContent);
        }

        private async Task CreateCompetitionWebsite(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent, int competitionEventId, WebsiteType websiteType)
        {
            // The id passed here drives generation; the competitionEvent argument only picks the
            // output folder.
            var factoryResult = WebsiteFactory.GetCompetitionWebsite(websiteType);
            var result = await factoryResult.CreateCompetitionWebsite(competitionEventId);
            WebsiteFactory.Dispose(factoryResult);
            var websiteContent = result.WebsiteContent;
            var websiteName = result.WebsiteName;
            WriteHtmlToFolder(competitionEvent, websiteName, websiteContent);
        }

        private async Task CreateIndexWebsite(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent)
        {
            var factoryResult = WebsiteFactory.GetIndexWebsite(WebsiteType.Index);
            var result = await factoryResult.CreateWebsite();
            WebsiteFactory.Dispose(factoryResult);
            var websiteContent = result.WebsiteContent;
            var websiteName = result.WebsiteName;
            WriteHtmlToFolder(competitionEvent, websiteName, websiteContent);
        }

        /// <summary>
        /// Creates the segment website.
        /// </summary>
        /// <param name="competitionEvent">competition event</param>
        /// <param name="segmentId">segment identifier</param>
        /// <param name="websiteType">type of the website.</param>
        /// <returns>Task</returns>
        private async Task CreateSegmentWebsite(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent, int segmentId, WebsiteType websiteType)
        {
            // Called twice per segment in a full run, once for officials and once for results.
            var factoryResult = WebsiteFactory.GetSegmentWebsite(websiteType);
            var result = await factoryResult.CreateSegmentWebsite(segmentId);
            WebsiteFactory.Dispose(factoryResult);
            var websiteContent = result.WebsiteContent;
            var websiteName = result.WebsiteName;
            WriteHtmlToFolder(competitionEvent, websiteName, websiteContent);
        }

        private DirectoryInfo GetHtmlOutputPath(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent)
        {
            // Fallback path is export root, then ShortName, then HTML; it names the competition
            // folder by ShortName, while a configured folder uses GetCompetitionEventFolderName.
            var directoryInfo = new DirectoryInfo(Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(),
                competitionEvent.ShortName,
                HTML_FOLDER));
            if (!directoryInfo.Exists)
            {
                // DirectoryInfo.Create also creates any missing parent folders.
                directoryInfo.Create();
            }
            return directoryInfo;
        }

        /// <summary>
        /// Sets the mode as main or backup if is main or backup changed.
        /// </summary>
        /// <param name="isMainMode">The is main mode.</param>
        private void OnMainBackupChanged(bool isMainMode)
        {
            // Only writer of the flag; WriteHtmlToFolder reads it on the generation tasks'
            // threads.
            _isMainMode = isMainMode;
        }

        /// <summary>
        /// Writes output to configured folder.
        /// </summary>
        /// <param name="competitionEvent">competition event</param>
        /// <param name="websiteName">The name of the website.</param>
        /// <param name="websiteContent">file content</param>
        private void WriteHtmlToFolder(Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent, string websiteName, string websiteContent)
        {
            // Pages are still generated in backup mode; only the write is skipped.
            if (!_isMainMode)
            {
                /* write only on main mode */
                return;
            }
            // Settings are reread for every page, so a folder saved through SaveWebsiteSettings
            // applies from the next page on, even within a running batch.
            var settings = GetWebsiteSettings(new Request());
            var competitionEventFolder = ExportFolderNameCreator.GetCompetitionEventFolderName(competitionEvent);
            string directoryPath;
            // Example: an empty setting writes under export root, ShortName, HTML; a setting of
            // D:\web writes to D:\web joined with the competition folder name.
            if (string.IsNullOrEmpty(settings.WebsiteFolder))
            {
                directoryPath = GetHtmlOutputPath(competitionEvent).FullName;
            }
            else
            {
                directoryPath = Path.Combine(settings.WebsiteFolder, competitionEventFolder);
            }

            // Name and content go through exactly as the generator returned them.
            ExportFolderNameCreator.WriteFile(directoryPath, websiteName, websiteContent);
        }

        #endregion Private
    }
}
