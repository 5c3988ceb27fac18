/*
 * Serves SignalR calls that read and store the primary and backup Welvitor connection settings. It
 * also writes the initial Welvitor output for all segments that start on the same day as a chosen
 * segment, and reads or stores an event's Asian TV name swap flag. The settings methods switch
 * SettingName on one ConnectionSettingObtainer under a static lock, and saving then publishes
 * ConnectionSettingsChanged. The initial write computes competition-level participants once, then
 * each segment's message types in a fixed order through factory-made creators, inside a
 * transaction that is rolled back. The TV name methods copy the flag into
 * CompetitionPropertiesCache.
 */
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Welvitor.WelvitorHandling.Interfaces;
using ServiceContracts.Welvitor;
using System.Linq;
using WelvitorMessageType = MelbeVex.Welvitor.WelvitorHandling.WelvitorMessageType;

namespace MelbeVex.Welvitor
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class OlympicBroadcastServiceHub : Hub, IOlympicBroadcastServiceHub
    {
        public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public IWelvitorFactory WelvitorFactory { get; set; }

        public ISessionManager SessionManager { get; set; }
        public ICompetitionPropertiesCache CompetitionPropertiesCache { get; set; }

        /// <summary>
        /// Static so that every hub instance shares it, since SignalR creates a new hub object for
        /// each call; it guards the set-then-read use of SettingName on the obtainer.
        /// </summary>
        private static readonly object settingNameLock = new object();

        public WelvitorConnectionResponse GetWelvitorConnectionSettings(ServiceContracts.Request request)
        {
            var response = new WelvitorConnectionResponse();
            // Setting SettingName and then reading must happen as one step: if another call
            // switched the name in between, the primary slot could receive the backup settings or
            // the reverse.
            lock (settingNameLock)
            {
                ConnectionSettingObtainer.SettingName = "WelvitorServer";
                response.Connection = ConnectionSettingObtainer.GetConnectionSettings();
                ConnectionSettingObtainer.SettingName = "WelvitorServerBackup";
                response.ConnectionBackup = ConnectionSettingObtainer.GetConnectionSettings();
            }
            return response;
        }

        public WelvitorConnectionResponse SaveWelvitorConnectionSettings(WelvitorConnectionRequest request)
        {
            var response = new WelvitorConnectionResponse();
            lock (settingNameLock)
            {
                ConnectionSettingObtainer.SettingName = "WelvitorServer";
                response.Connection = ConnectionSettingObtainer.SaveConnectionSettings(request.Connection);
                ConnectionSettingObtainer.SettingName = "WelvitorServerBackup";
                response.ConnectionBackup = ConnectionSettingObtainer.SaveConnectionSettings(request.ConnectionBackup);
            }
            // Notify the interested observers, that the connection settings are updated, so the Welvitor server will reconnect.
            EventAggregator.GetEvent<ConnectionSettingsChanged>().Publish(ConnectionType.Welvitor);
            return response;
        }

        public WelvitorInitialResponse StartInitialWelvitorMessage(WelvitorInitialRequest request)
        {
            // IsWelvitorWritten only reports whether the same-day filter selected any segment; an
            // exception from a creator propagates rather than returning false.
            var updatedSegmentCount = WriteInitialWelvitorMessage(request.CurrentSegmentIdentifier);
            return new WelvitorInitialResponse() { IsWelvitorWritten = (updatedSegmentCount > 0) };
        }

        private int WriteInitialWelvitorMessage(ServiceContracts.Settings.Identifier segmentIdentifier)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var currentSegment = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(segmentIdentifier.Id);
                    var competitionEvent = currentSegment.ParentCategory.ParentEvent;
                    // Keeps segments whose start date equals the chosen segment's, ignoring time
                    // of day; a missing start time counts as default(DateTime) on both sides.
                    // Example: the chosen segment starts at 14:00 on some day; segments at 09:00
                    // and 19:30 that day are kept, and one at 10:00 the next day is not.
                    var segments = competitionEvent.CompetitionSetting.GetAllSegments()
                        .Where(segment => segment.StartTime.GetValueOrDefault().Date.Equals(currentSegment.StartTime?.Date ?? default(System.DateTime))).ToList();
                    // Participants are computed once at competition level, before the per-segment
                    // loop, rather than once per segment; the creator is released through the
                    // factory, not a using block.
                    var competition = WelvitorFactory.CreateWelvitorCompetitionCreator(competitionEvent.CompetitionSetting.Id);
                    competition.Compute(WelvitorMessageType.tv_Participants);  // Compute it once per NHibernate session.
                    WelvitorFactory.Dispose(competition);
                    // For each segment the order is officials, event info, schedule, then
                    // competitors, plus teams for team competitions; the first three and team
                    // competitors pass useCache true, while individual competitors and teams are
                    // computed without the cache.
                    foreach (var segment in segments)
                    {
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_Officials, true);
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_EventInfo, true);
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_Schedule, true);
                        if (competitionEvent.IsTeamCompetition)
                        {
                            WriteSegmentCsv(segment, WelvitorMessageType.tv_Competitors, true);
                            WriteSegmentCsv(segment, WelvitorMessageType.tv_Teams);
                        }
                        else
                        {
                            WriteSegmentCsv(segment, WelvitorMessageType.tv_Competitors);
                        }
                    }
                    // Nothing is committed: the transaction is rolled back after all output is
                    // computed, so no change made through this session is persisted.
                    transaction.Rollback();
                    return segments.Count;
                }
            }
        }

        /// <summary>
        /// Builds one creator per message type and segment, computes it, and hands it back to the
        /// factory for disposal; useCache defaults to false. If Compute throws, the Dispose call is
        /// skipped.
        /// </summary>
        private void WriteSegmentCsv(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment, WelvitorMessageType welvitorMessageType, bool useCache = false)
        {
            var creator = WelvitorFactory.CreateWelvitorSegmentCreator(segment);
            creator.Compute(welvitorMessageType, useCache);
            WelvitorFactory.Dispose(creator);
        }

        public TvNamesSettingsResponse GetTvNameSettings(TvNamesSettingsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitionEvent = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionEventId);
                    if (competitionEvent == null)
                    {
                        transaction.Rollback();
                        return new TvNamesSettingsResponse();
                    }
                    transaction.Rollback();
                    // Reading also refreshes CompetitionPropertiesCache with the stored flag, so a
                    // get call changes cached state, and the response echoes the cached value. A
                    // missing event returns an empty response and leaves the cache as it was.
                    CompetitionPropertiesCache.SwapAsianNamesForTv = competitionEvent.CompetitionSetting.SwapAsianNamesForTv;
                    return new TvNamesSettingsResponse() { SwapAsianTvNames = CompetitionPropertiesCache.SwapAsianNamesForTv };
                }
            }
        }

        public TvNamesSettingsResponse SaveTvNameSettings(TvNamesSettingsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitionEvent = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent>(request.CompetitionEventId);
                    if (competitionEvent == null)
                    {
                        transaction.Rollback();
                        return new TvNamesSettingsResponse();
                    }
                    // The new flag is written to the entity and to the cache, then persisted with
                    // SaveOrUpdate and committed; the response after the using blocks reads it
                    // back from the cache.
                    competitionEvent.CompetitionSetting.SwapAsianNamesForTv = request.SwapAsianTvNames;
                    CompetitionPropertiesCache.SwapAsianNamesForTv = competitionEvent.CompetitionSetting.SwapAsianNamesForTv;
                    session.SaveOrUpdate(competitionEvent);
                    transaction.Commit();
                }
            }
            return new TvNamesSettingsResponse() { SwapAsianTvNames = CompetitionPropertiesCache.SwapAsianNamesForTv };
        }


    }
}
