/*
 * Publishes and removes race-info records on the bus for three kinds of timed periods in a
 * segment: each competitor's performance, warm-up groups and ice resurfacings. Participant records
 * are keyed by the segment's SUBUNIT tournament node plus the participant id. Warm-up and
 * resurfacing records use a period id built from a code constant with the number appended,
 * together with the segment's unit id. Each publish builds a fresh key-only RaceInfo through a
 * private Get helper, then sets the status from the schedule status and a running clock. The
 * remove methods rebuild the same keys, so they target what the publish methods sent.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.TimingScoringFeed.Helper;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.ServiceContract;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public class TransportRaceInfo : TransportStateInfoBase, ITransportRaceInfo
    {
        public RaceInfo GetRaceInfoIceResurfacingFromBus(Segment segment, int number)
        {
            // Only the rebuilt resurfacing period id is used; the record read back is whatever the
            // bus wrapper holds under it.
            var unitId = GetRaceInfoIceResurfacing(segment, number);
            return BusWrapper.GetRaceInfoById(unitId.TournamentNodeId);
        }

        public void PublishRaceInfo(CompetitorResult competitorResult, Segment.ScheduleStatus scheduleStatus, TimeSpan? stoppedTime)
        {
            var raceinfo = GetRaceInfoParticipant(competitorResult.ParentSegment, competitorResult.Entry.Competitor);
            // Without a stopped time the clock shows zero, formatted the same way as a real time.
            var racingTime = stoppedTime.HasValue ? stoppedTime.Value.ToTsfRunningTime() : TimeSpan.Zero.ToTsfRunningTime();
            var raceStatus = GetRaceInfoStatus(scheduleStatus);
            raceinfo.Status = raceStatus;
            raceinfo.Clock = new BaseRunningTime {Time = racingTime};

            // STARTED and FINISHED send the race info together with a START or FINISH competitor
            // marker in one bulk update. The marker is listed first on start and the race info
            // first on finish. All other statuses publish the race info alone.
            switch (raceStatus)
            {
                case RaceInfoStatusKind.STARTED:
                    var markerStart = new Marker {Type = MarkerTypeKind.COMPETITOR, Code = MarkerCodeKind.START, Value = raceinfo.ParticipantId };
                    var markerStartUpdate = new List<IDataTransportType> {markerStart, raceinfo };
                    BusWrapper.BulkUpdate(markerStartUpdate);
                    break;
                case RaceInfoStatusKind.FINISHED:
                    // On finish, a positive executed program duration replaces the stopped time on
                    // the clock; a zero or negative duration keeps the stopped or zero time.
                    var actualDuration = competitorResult.ExecutedProgram.Duration;
                    if (actualDuration > TimeSpan.Zero)
                        raceinfo.Clock.Time = actualDuration.ToTsfRunningTime();
                    var markerFinish = new Marker {Type = MarkerTypeKind.COMPETITOR, Code = MarkerCodeKind.FINISH, Value = raceinfo.ParticipantId };
                    var markerFinishUpdate = new List<IDataTransportType> { raceinfo, markerFinish };
                    BusWrapper.BulkUpdate(markerFinishUpdate);
                    break;
                default:
                    var unitDescription = $"Skater race info {raceinfo.TournamentNodeId},{raceinfo.ParticipantId}";
                    BusWrapper.Publish(raceinfo, unitDescription);
                    break;
            }
        }

        public void PublishRaceInfoIceResurfacing(Segment segment, int warmupGroup, int iceResurfacing, Segment.ScheduleStatus scheduleStatus)
        {
            var raceinfo = GetRaceInfoIceResurfacing(segment, iceResurfacing);
            var segmentSchedule = segment.SegmentSchedule;
            // The clock is looked up by warm-up group in IceResurfacings, while the record id uses
            // the resurfacing number; if the group has no entry, the clock time is an empty
            // string.
            var runningTime = segmentSchedule.IceResurfacings.ContainsKey(warmupGroup) ?
                segmentSchedule.IceResurfacings[warmupGroup].ToTsfRunningTime() :
                string.Empty;
            raceinfo.Status = GetRaceInfoStatus(scheduleStatus);
            raceinfo.Clock = new BaseRunningTime { Time = runningTime };
            BusWrapper.Publish(raceinfo, $"Skater race info ice resurfacing {raceinfo.TournamentNodeId}");
        }

        public void PublishRaceInfoWarmupGroup(Segment segment, int warmupGroup, Segment.ScheduleStatus scheduleStatus)
        {
            var raceinfo = GetRaceInfoWarmupGroup(segment, warmupGroup);
            // The clock uses the schedule's single WarmupGroup duration, whatever the group
            // number.
            var runningTime = segment.SegmentSchedule.WarmupGroup.ToTsfRunningTime();
            raceinfo.Status = GetRaceInfoStatus(scheduleStatus);
            raceinfo.Clock = new BaseRunningTime { Time = runningTime };
            BusWrapper.Publish(raceinfo, $"Skater race info warmup group {raceinfo.TournamentNodeId}");
        }

        public void RemoveAllParticipantRaceInfos(Segment segment)
        {
            // Removes one record per entry in the parent category, keyed exactly as
            // PublishRaceInfo keys participant records, whether or not that entry was ever
            // published.
            foreach (var entry in segment.ParentCategory.Entries)
            {
                var raceinfo = GetRaceInfoParticipant(segment, entry.Competitor);
                BusWrapper.Remove(raceinfo, $"Remove race info {raceinfo.TournamentNodeId} of participant {raceinfo.ParticipantId}");
            }
        }

        public void RemoveIceResurfacingRaceInfo(Segment segment, int number)
        {
            var raceinfo = GetRaceInfoIceResurfacing(segment, number);
            BusWrapper.Remove(raceinfo, $"Remove race info {raceinfo.TournamentNodeId}");
        }

        public void RemoveWarmupGroupRaceInfo(Segment segment, int number)
        {
            var raceinfo = GetRaceInfoWarmupGroup(segment, number);
            BusWrapper.Remove(raceinfo, $"Remove race info {raceinfo.TournamentNodeId}");
        }

        private RaceInfo GetRaceInfoIceResurfacing(Segment segment, int number)
        {
            var tournamentNodeId = GetUnitId(segment);
            // The period code is the constant with the number appended, so number 2 gives the
            // constant followed by "2"; resurfacing and warm-up ids differ only by their constant.
            var raceinfoId = GetPeriodId(ICE_RESURFACING_CODE + number, tournamentNodeId);
            
            return new RaceInfo {TournamentNodeId = raceinfoId};
        }

        /// <summary>
        /// Participant records sit on the SUBUNIT node from the generator, not on the unit id used
        /// by the period records.
        /// </summary>
        private RaceInfo GetRaceInfoParticipant(Segment segment, Competitor competitor)
        {
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var participantId = GetParticipantId(competitionSetting, competitor);

            return new RaceInfo
            {
                ParticipantId = participantId,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.SUBUNIT)
            };
        }

        /// <summary>
        /// Everything not running, finished or interrupted, including unknown statuses, is shown as ready.
        /// </summary>
        private static RaceInfoStatusKind GetRaceInfoStatus(Segment.ScheduleStatus scheduleStatus)
        {
            switch (scheduleStatus)
            {
                case Segment.ScheduleStatus.Ready:
                case Segment.ScheduleStatus.Original:
                case Segment.ScheduleStatus.Official:
                case Segment.ScheduleStatus.Review:
                case Segment.ScheduleStatus.Inspection:
                case Segment.ScheduleStatus.MultipleIceResurfacing:
                case Segment.ScheduleStatus.ActiveWarmupGroup:
                case Segment.ScheduleStatus.PrepareWarmupGroup:
                case Segment.ScheduleStatus.InspectionWarmupGroup:
                case Segment.ScheduleStatus.TechnicalDelay:
                    return RaceInfoStatusKind.SCHEDULED;
                // Only Running maps to STARTED, which makes PublishRaceInfo send a START marker.
                case Segment.ScheduleStatus.Running:
                    return RaceInfoStatusKind.STARTED;
                case Segment.ScheduleStatus.Finished:
                    return RaceInfoStatusKind.FINISHED;
                // Interrupted becomes STOPPED and takes the plain publish path in PublishRaceInfo,
                // with no marker.
                case Segment.ScheduleStatus.Interrupted:
                    return RaceInfoStatusKind.STOPPED;
                default:
                    return RaceInfoStatusKind.SCHEDULED;
            }
        }

        private RaceInfo GetRaceInfoWarmupGroup(Segment segment, int number)
        {
            var tournamentNodeId = GetUnitId(segment);
            var raceinfoId = GetPeriodId(WARMUP_GROUP_CODE + number, tournamentNodeId);

            return new RaceInfo { TournamentNodeId = raceinfoId };
        }
    }
}
