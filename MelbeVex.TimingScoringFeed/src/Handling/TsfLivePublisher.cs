/*
 * Turns ids from callers into entity lookups and hands the loaded segment, competitor result or
 * related competition data to the transport services, which publish, read or remove feed data for
 * it. Every method that touches the database opens its own session and transaction and returns
 * early with a default result when the lookup finds nothing. Every such path then ends in a
 * rollback, never a commit. The transport services and session manager are injected through public
 * properties, and each one a method uses must be set before that method is called. Scoreboard and
 * television commands that already carry their data pass straight through without a session.
 */
using System;

using NHibernate;

using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.SharedCommands;

using MelbeVex.TimingScoringFeed.Transport;

namespace MelbeVex.TimingScoringFeed.Handling
{
    /// <summary>
    /// Derives from TransportStateInfoBase, whose Segment-based GetUnitId is reached from the
    /// id-based GetUnitId below.
    /// </summary>
    public class TsfLivePublisher : TransportStateInfoBase, ITsfLivePublisher
    {
        /// <summary>
        /// Supplies a new NHibernate session for each call; the using blocks dispose that session
        /// on every return path.
        /// </summary>
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Receives scoreboard and television commands, both those passed straight through and
        /// those built here from a segment's result system code.
        /// </summary>
        public ITransportCommands TransportCommands { get; set; }

        /// <summary>
        /// Publishes, removes and reports scoreboard progress for a competitor result or a whole
        /// segment.
        /// </summary>
        public ITransportProgress TransportProgress { get; set; }

        /// <summary>
        /// Publishes, reads and removes race info for competitor results, warmup groups and ice
        /// resurfacing slots.
        /// </summary>
        public ITransportRaceInfo TransportRaceInfo { get; set; }

        /// <summary>
        /// Publishes a segment's result and its event's cumulative result, plus the category
        /// ranking for official results.
        /// </summary>
        public ITransportResults TransportResults { get; set; }

        /// <summary>
        /// Updates the tournament nodes of a segment, including the node for a warmup group.
        /// </summary>
        public ITransportTournamentHierarchy TransportTournamentHierarchy { get; set; }

        /// <summary>
        /// Reads, rather than publishes, the ice resurfacing race info for the given segment and
        /// resurfacing number; returns null when no segment has that id.
        /// </summary>
        public DradeZa.Feed.ServiceContract.RaceInfo GetIceResurfacingRaceInfoFromBus(int segmentId, int iceResurfacing)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        // The early return still rolls back, so the missing-entity path closes the
                        // transaction the same way as the success path.
                        transaction.Rollback();
                        return null;
                    }

                    // Called while the session is still open, so the transport can follow the
                    // segment's related entities on access.
                    var result = TransportRaceInfo.GetRaceInfoIceResurfacingFromBus(segment, iceResurfacing);
                    // Rollback instead of Commit: the work here only reads, so nothing held by the
                    // session is written back; every method below ends the same way.
                    transaction.Rollback();
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no competitor result has that id; otherwise the participant
        /// id built from the event's competition setting and the participating competitor.
        /// </summary>
        public string GetParticipantId(int competitorResultId)
        {
            var result = string.Empty;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(competitorResultId);
                    if (competitorResult == null)
                    {
                        transaction.Rollback();
                        return result;
                    }

                    // The chain segment, category, event, competition setting assumes each parent
                    // is present; the competitor passed on is resolved by
                    // GetParticipatingCompetitor from the entry's competitor, the segment and the
                    // result's own competitor.
                    var segment = competitorResult.ParentSegment;
                    result = GetParticipantId(
                        segment.ParentCategory.ParentEvent.CompetitionSetting,
                        competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor));
                    transaction.Rollback();
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns 0 when no segment has that id; otherwise the screen number the progress
        /// transport reports for the segment.
        /// </summary>
        public int GetSegmentProgressScoreboardScreenNumber(int segmentId)
        {
            var result = 0;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return result;
                    }

                    result = TransportProgress.GetProgressScoreboardScreenNumber(segment);
                    transaction.Rollback();
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no segment has that id.
        /// </summary>
        public string GetUnitId(int segmentId)
        {
            var result = string.Empty;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return result;
                    }

                    // base. selects the inherited overload that takes the loaded Segment instead
                    // of this id-based method.
                    result = base.GetUnitId(segment);
                    transaction.Rollback();
                    return result;
                }
            }
        }

        /// <summary>
        /// Publishes race info for one competitor result with the given schedule status;
        /// stoppedTime may be null and is forwarded unchanged. An unknown result id publishes
        /// nothing.
        /// </summary>
        public void PublishRaceInfo(
            int competitorResultId,
            Segment.ScheduleStatus scheduleStatus,
            TimeSpan? stoppedTime)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(competitorResultId);
                    if (competitorResult == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.PublishRaceInfo(competitorResult, scheduleStatus, stoppedTime);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Publishes race info for one ice resurfacing slot within a warmup group of the segment;
        /// an unknown segment id publishes nothing.
        /// </summary>
        public void PublishRaceInfoIceResurfacing(
            int segmentId,
            int warmupGroup,
            int iceResurfacing,
            Segment.ScheduleStatus scheduleStatus)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.PublishRaceInfoIceResurfacing(segment, warmupGroup, iceResurfacing, scheduleStatus);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Builds a scoreboard command from the screen, the segment-level result system code and
        /// the participant id, then publishes it.
        /// </summary>
        public void PublishScbCommandWithRsc(
            int segmentId,
            ScbGraphicScreen screen,
            string participantId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    var value = ResultSystemCode.GetFrom(segment, Level.Segment, false);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var remoteCommandFskScb = new RemoteCommandFskScb(screen, value, participantId);
                    TransportCommands.PublishScoreBoardCommand(remoteCommandFskScb);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Pass-through: the command already carries all its data, so no session or lookup is
        /// needed.
        /// </summary>
        public void PublishScoreBoardCommand(RemoteCommandFskScb screen)
        {
            TransportCommands.PublishScoreBoardCommand(screen);
        }

        /// <summary>
        /// Publishes a progress entry for one competitor result on the given scoreboard screen;
        /// pointsToBeatNext defaults to false and additional to an empty string, both forwarded
        /// unchanged.
        /// </summary>
        public void PublishSegmentProgress(
            int competitorResultId,
            string competitorStatus,
            string screenName,
            int screenNumber,
            bool pointsToBeatNext = false,
            string additional = "")
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(competitorResultId);
                    if (competitorResult == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportProgress.PublishProgress(
                        competitorResult,
                        competitorStatus,
                        screenName,
                        screenNumber,
                        pointsToBeatNext,
                        additional);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Segment-wide counterpart of PublishSegmentProgress: sets the progress scoreboard screen
        /// for the whole segment, not for one competitor result.
        /// </summary>
        public void PublishSegmentProgressScoreboardScreen(
            int segmentId,
            string screenName,
            int screenNumber,
            string additional = "")
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportProgress.PublishProgressScoreboardScreen(segment, screenName, screenNumber, additional);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Publishes the segment's own result and then its event's cumulative result; the ranking
        /// and marker that PublishSegmentResultOfficial adds are not sent here.
        /// </summary>
        public void PublishSegmentResult(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    // Assumes the segment's category and that category's event are both present.
                    var parentEvent = segment.ParentCategory.ParentEvent;
                    var competitionSetting = parentEvent.CompetitionSetting;
                    TransportResults.PublishResult(competitionSetting, segment);
                    TransportResults.PublishCumulativeResult(parentEvent, segment, false);

                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Sends the same result and cumulative result as PublishSegmentResult, then the category
        /// ranking, and publishes the OFFICIAL marker last, after the data it marks.
        /// </summary>
        public void PublishSegmentResultOfficial(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var parentCategory = segment.ParentCategory;
                    var parentEvent = parentCategory.ParentEvent;
                    var competitionSetting = parentEvent.CompetitionSetting;
                    TransportResults.PublishResult(competitionSetting, segment);
                    TransportResults.PublishCumulativeResult(parentEvent, segment, false);

                    TransportResults.PublishRanking(parentEvent, parentCategory, false);
                    // The marker has UNIT type and OFFICIAL code, and its value is the tournament
                    // node id generated for this segment at UNIT level, which ties the flag to
                    // this segment.
                    var marker = new DradeZa.Feed.DataModel.Marker
                    {
                        Type = DradeZa.Feed.DataModel.MarkerTypeKind.UNIT,
                        Code = DradeZa.Feed.DataModel.MarkerCodeKind.OFFICIAL,
                        Value = TournamentNodeIdGenerator.GetTournamentNodeFrom(
                            segment,
                            DradeZa.Feed.ServiceContract.TournamentNodeTypeKind.UNIT)
                    };
                    // Sent directly through BusWrapper rather than through one of the transport
                    // services.
                    BusWrapper.PublishMarker(marker);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Pass-through like PublishScoreBoardCommand, here for television graphics.
        /// </summary>
        public void PublishTelevisionCommand(RemoteCommandFskTv screen)
        {
            TransportCommands.PublishTelevisionCommand(screen);
        }

        /// <summary>
        /// Television counterpart of PublishScbCommandWithRsc: builds the command from the screen,
        /// the segment-level result system code and the participant id.
        /// </summary>
        public void PublishTvCommandWithRsc(
            int segmentId,
            TvGraphicSceen screen,
            string participantId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    var resultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment, false);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var remoteCommandFskTv = new RemoteCommandFskTv(screen, resultSystemCode, participantId);
                    TransportCommands.PublishTelevisionCommand(remoteCommandFskTv);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Publishes the warmup group's race info, then updates the matching tournament node with
        /// the same group number and status, so both carry the same state.
        /// </summary>
        public void PublishUpdateWarmupGroup(int segmentId, int warmupGroup, Segment.ScheduleStatus scheduleStatus)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.PublishRaceInfoWarmupGroup(segment, warmupGroup, scheduleStatus);
                    TransportTournamentHierarchy.UpdateWarmupGroupTournamentNode(segment, warmupGroup, scheduleStatus);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Removes the progress entries the transport holds for the segment; an unknown segment id
        /// removes nothing.
        /// </summary>
        public void RemoveAllProgressInfoFor(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportProgress.RemoveProgress(segment);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Removes the race infos of the segment's participants through the transport; an unknown
        /// segment id removes nothing.
        /// </summary>
        public void RemoveAllRaceInfoFor(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.RemoveAllParticipantRaceInfos(segment);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Removes the race info of one ice resurfacing, identified by its number within the
        /// segment.
        /// </summary>
        public void RemoveIceResurfacingRaceInfo(int segmentId, int iceResurfacing)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.RemoveIceResurfacingRaceInfo(segment, iceResurfacing);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Removes the race info of one warmup group, identified by its number within the segment.
        /// </summary>
        public void RemoveWarmupGroupRaceInfo(int segmentId, int number)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportRaceInfo.RemoveWarmupGroupRaceInfo(segment, number);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Refreshes the segment's tournament hierarchy nodes.
        /// </summary>
        public void UpdateTournamentNodes(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    TransportTournamentHierarchy.UpdateTournamentNodes(segment);
                    transaction.Rollback();
                }
            }
        }
    }
}
