/*
 * Drives the scoreboard from competition events published on the Prism event aggregator. Athlete
 * presentations, warm-up groups and scored segment results become requests to the scoreboard
 * control hub, while clock changes are rendered into a time page file. The constructor subscribes
 * only when the scoreboard feature is purchased, so without it no handler ever runs. A GroupScored
 * result stores the event's export folder in _exportPath, and later time-page writes reuse it next
 * to the server's wwwroot SCB folder. Each database lookup opens a short session and rolls its
 * transaction back, because it only reads.
 */
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Pages;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Results;
using Prism.Events;
using NHibernate;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using System;
using System.IO;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Segments;
using MelbeVex.Infrastructure.Extensions;
using System.Threading.Tasks;

namespace MelbeVex.FederationScoreBoard.Handling
{
    public class MessageListener
    {
        private const string SCB_FOLDER = "SCB";
        /// <summary>
        /// Stays null until a GroupScored result sets it; until then WriteTimePage writes only to
        /// the server folder.
        /// </summary>
        private DirectoryInfo _exportPath;
        /// <summary>
        /// Dependencies are property-injected and must be assigned before any subscribed event
        /// arrives, because the handlers use them directly.
        /// </summary>
        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
        public IScoreboardPagesFactory PagesFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        public IScoreBoardControlHub ScoreBoardControlHub { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        public MessageListener(IEventAggregator eventAggregator, IPermissionManagement permissionManagement)
        {
            if (!permissionManagement.IsFeaturePurchased(PermissionForFeature.Scoreboard))
                return;
            // Background-thread handlers run on pool threads, apart from the publisher. The clock
            // handler runs on the publisher's thread, so time pages are written in the order clock
            // changes are published.
            eventAggregator.GetEvent<SkaterPresented>().Subscribe(PresentSkater, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ResultFinished>().Subscribe(ShowResult, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ClockChanged>().Subscribe(HandleClockChanged, ThreadOption.PublisherThread);
            eventAggregator.GetEvent<WarmupGroupChanged>().Subscribe(HandleWarmupGroupChanged, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// Builds the time page from an empty time string and writes it, so no time is shown. The
        /// creator goes back to the factory before writing, since only the PageData is needed.
        /// </summary>
        private async Task CreateEmptyTimePage()
        {
            var timePageCreator = PagesFactory.GetTimePage();
            var data = await timePageCreator.CreatePage(string.Empty);
            PagesFactory.Dispose(timePageCreator);
            WriteTimePage(data);
        }


        /// <summary>
        /// Builds &lt;export root&gt;/&lt;event short name&gt;/SCB from the segment's category's
        /// parent event. The directory is not created here, so WriteTimePage skips this path until
        /// it exists.
        /// </summary>
        private DirectoryInfo GetScbExportPath(Infrastructure.DomainModel.Competition.Segment segment)
        {
            return new DirectoryInfo(Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(), segment.ParentCategory.ParentEvent.ShortName, SCB_FOLDER));
        }

        /// <summary>
        /// Unlike the event export folder, this folder under the root's wwwroot is created on first
        /// use.
        /// </summary>
        private DirectoryInfo GetScbServerPath()
        {
            var scbServerPath = new DirectoryInfo(Path.Combine(ExportFolderNameCreator.GetRoot(), "wwwroot", SCB_FOLDER));
            if (!scbServerPath.Exists)
                scbServerPath.Create();

            return scbServerPath;
        }

        private void HandleClockChanged(ClockInformation clockInfo)
        {
            // Gray and yellow timers never show a running time; they clear the time page instead.
            if (clockInfo.ClockType == ServiceContracts.RunPerformance.ClockType.GrayTimer || clockInfo.ClockType == ServiceContracts.RunPerformance.ClockType.YellowTimer)
            {
                CreateEmptyTimePage().WaitAndThrow();
                return;
            }

            var timePageCreator = PagesFactory.GetTimePage();
            var data = timePageCreator.CreatePage(clockInfo.RunningTime).WaitAndThrow();
            PagesFactory.Dispose(timePageCreator);
            // A stopped clock clears the page rather than leaving the last time; the page built
            // above is then not written.
            if (clockInfo.IsRunning)
                WriteTimePage(data);
            else
            {
                CreateEmptyTimePage().WaitAndThrow();
            }
        }

        private void HandleResultChanged(ResultInformation resultInformation)
        {
            // Only GroupScored and StatusChanged are acted on; any other result type is ignored.
            switch (resultInformation.Result)
            {
                case ResultType.GroupScored:
                    SetRootPath(resultInformation.SegmentId);
                    break;
                case ResultType.StatusChanged:
                    // A status change for an actual competitor result (id above zero) clears the
                    // time page.
                    if (resultInformation.CompetitorResultId > 0)
                        CreateEmptyTimePage().WaitAndThrow();
                    break;
            }
        }

        private void HandleWarmupGroupChanged(WarmupGroupInformation warmupGroupInformation)
        {
            // TV Stream
            ScoreBoardControlHub.PresentAllAthletesOfWarmupGroup(new PresentWarmupGroupRequest()
            {
                SegmentId = warmupGroupInformation.SegmentId,
                WarmupGroupNumber = warmupGroupInformation.WarmupGroup
            });
        }
        /// <summary>
        /// Loads the competitor result only to copy the competitor id and start number into the
        /// request. The rollback ends a transaction that wrote nothing, and the hub is called after
        /// the session is closed.
        /// </summary>
        private void PresentSkater(ResultInformation resultInformation)
        {
            // TV Stream
            PresentIndividualAthleteRequest tvRequest = new PresentIndividualAthleteRequest
            {
                SegmentId = resultInformation.SegmentId,
            };

            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // Prepare scoreboard request
                CompetitorResult result = session.Get<CompetitorResult>(resultInformation.CompetitorResultId);

                tvRequest.CompetitorIdentifier = result.Entry.Competitor.Id;
                tvRequest.StartNumber = result.StartNumber;
                transaction.Rollback();
            }

            ScoreBoardControlHub.PresentIndividualAthlete(tvRequest);
        }


        /// <summary>
        /// Resolves the segment's event export folder and keeps it for later time-page writes.
        /// </summary>
        private void SetRootPath(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(segmentId);
                _exportPath = GetScbExportPath(segment);
                transaction.Rollback();
            }
        }

        private void ShowResult(ResultInformation resultInformation)
        {
            // Unscored results show nothing; scored ones switch the hub to the segment result
            // screen.
            if (!resultInformation.HasScored)
                return;

            ScoreBoardControlHub.PresentResult(new PresentResultRequest
            {
                SegmentId = resultInformation.SegmentId,
                Screen = Screen.SegmentResult,
            });
        }

        /// <summary>
        /// Writes the same page name and content to the event export folder, if one is known and
        /// exists, and to the server folder.
        /// </summary>
        private void WriteTimePage(PageData data)
        {
            if (_exportPath != null && _exportPath.Exists)
                ExportFolderNameCreator.WriteFile(_exportPath.FullName, data.Name, data.Content, 3);
            var serverscbPath = GetScbServerPath();
            if (serverscbPath.Exists)
                ExportFolderNameCreator.WriteFile(serverscbPath.FullName, data.Name, data.Content, 3);
        }
    }
}
