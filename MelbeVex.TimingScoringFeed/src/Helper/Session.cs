/*
 * Builds feed session nodes, and links from phases to sessions, by grouping a competition's
 * segments by SessionNumber. The public entry points take either one segment, covering only its
 * session, or a whole event, covering every session. Each resolves the CompetitionSetting and
 * passes the grouped segments to a shared builder. A session's id joins the event node id with a
 * session code. Its start comes from the earliest segment, its finish from the schedule computed
 * for the latest, and its status is merged from the segment statuses. The injected properties must
 * be set first, because none is checked for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using DradeZa.Feed.ServiceContract;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;


namespace MelbeVex.TimingScoringFeed.Helper
{
    public class Session : ISession
    {
        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IMapper Mapper { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }
        public ITournamentNodeIdGenerator TournamentNodeIdGenerator { get; set; }

        public IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(Segment segment)
        {
            // Needs the ParentCategory and ParentEvent chain to be non-null.
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            // Only segments sharing this segment's SessionNumber are grouped, so the result covers
            // that one session and not the whole event.
            var groupedSegments = GetGroupedSegments(competitionSetting, segment);
            return CreateSessionRelationsFor(groupedSegments, competitionSetting);
        }

        public IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(CompetitionEvent competitionEvent)
        {
            var competitionSetting = competitionEvent.CompetitionSetting;
            var groupedSegments = GetGroupedSegments(competitionSetting);
            return CreateSessionRelationsFor(groupedSegments, competitionSetting);
        }

        public IList<TournamentNode> CreateSessionsFor(Segment segment)
        {
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var groupedSegments = GetGroupedSegments(competitionSetting, segment);
            return CreateSessionFor(groupedSegments, competitionSetting);
        }

        public IList<TournamentNode> CreateSessionsFor(CompetitionEvent competitionEvent)
        {
            var competitionSetting = competitionEvent.CompetitionSetting;
            var groupedSegments = GetGroupedSegments(competitionSetting);
            return CreateSessionFor(groupedSegments, competitionSetting);
        }

        private IList<TournamentNode> CreateSessionFor(
            IEnumerable<List<Segment>> groupedSegments,
            CompetitionSetting competitionSetting)
        {
            // Both helpers are created for each call and returned to their factories only after
            // ToList. The LINQ chain is lazy and uses them during that enumeration.
            ICommonCodes commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
            ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();

            // Empty groups are dropped. Start comes from the first segment and Finish from the
            // schedule of the last, since groups are sorted by StartTime. For example, segments
            // starting 10:00 and 13:00 give Start 10:00 and the computed end of the 13:00 segment.
            // A missing StartTime yields the default DateTime, and a missing EndTime yields an
            // empty Finish string.
            List<TournamentNode> sessions = groupedSegments
                .Select(segmentGroup => new
                {
                    segmentGroup,
                    firstSegmentInGroup = segmentGroup.FirstOrDefault()
                })
                .Where(p => p.firstSegmentInGroup != null)
                .Select(p => new
                {
                    p.segmentGroup,
                    p.firstSegmentInGroup,
                    lastSegmentInGroup = p.segmentGroup.Last()
                })
                .Select(p => new
                {
                    p.segmentGroup,
                    p.firstSegmentInGroup,
                    p.lastSegmentInGroup,
                    segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(p.lastSegmentInGroup)
                })
                .Select(p => new
                {
                    p.segmentGroup,
                    p.firstSegmentInGroup,
                    p.lastSegmentInGroup,
                    p.segmentSchedule,
                    sessionName = commonCodes.GetDisciplineName() + " Session " +
                                  p.firstSegmentInGroup.SessionNumber
                })
                .Select(p => new
                {
                    p.segmentGroup,
                    p.firstSegmentInGroup,
                    p.lastSegmentInGroup,
                    p.segmentSchedule,
                    p.sessionName,
                    sessionShortName = "FSK Session " + p.firstSegmentInGroup.SessionNumber
                }).Select(p => new TournamentNode
                {
                    TournamentNodeId = GetSessionId(competitionSetting, p.firstSegmentInGroup.SessionNumber),
                    Code = GetSessionNumber(p.firstSegmentInGroup.SessionNumber),
                    Name = new BaseFormattedName
                    {
                        Name = p.sessionName,
                        ShortName = p.sessionShortName,
                        LongName = p.sessionName
                    },
                    Type = TournamentNodeTypeKind.SESSION,
                    ScheduledDate = new BaseStartEndDate
                    {
                        Start = new BaseDateTime
                        {
                            DateTime = p.firstSegmentInGroup.StartTime.GetValueOrDefault().ToTsfDateTime()
                        },
                        Finish = new BaseDateTime
                        {
                            DateTime = p.segmentSchedule.EndTime.HasValue
                                ? p.segmentSchedule.EndTime.GetValueOrDefault().ToTsfDateTime()
                                : string.Empty
                        }
                    },
                    Status = GetSessionStatus(p.segmentGroup)
                }).ToList();
            // Safe to release here only because ToList has already forced every lambda that uses
            // these objects.
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);
            CommonCodesFactory.Dispose(commonCodes);
            return sessions;
        }

        private IList<Rel_TournamentNode_TournamentNode> CreateSessionRelationsFor(
            IEnumerable<List<Segment>> groupedSegments,
            CompetitionSetting competitionSetting)
        {
            // The captured counter runs across all groups in enumeration order and is not reset
            // per session. With groups ordered by session and then StartTime, session 1 with two
            // segments gets 1 and 2, and session 2's first segment gets 3. Each call starts again
            // at 1.
            int order = 1;
            return groupedSegments
                .SelectMany(segmentGroup => segmentGroup, (segmentGroup, segment) => new
                {
                    segmentGroup,
                    segment
                })
                .Select(p => new
                {
                    p.segmentGroup,
                    p.segment,
                    sessionTournamentNodeId = GetSessionId(competitionSetting, p.segment.SessionNumber)
                })
                .Select(p => new Rel_TournamentNode_TournamentNode
                {
                    TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(p.segment, TournamentNodeTypeKind.PHASE),
                    ParentTournamentNodeId = p.sessionTournamentNodeId,
                    Type = Rel_TournamentNode_TournamentNodeTypeKind.SESSION,
                    Order = order++
                })
                .ToList();
        }

        /// <summary>
        /// GroupBy keeps keys in order of first appearance, so sorting first yields groups in
        /// ascending SessionNumber. Within a group, segments are sorted by StartTime, and segments
        /// without a StartTime come first.
        /// </summary>
        private static IEnumerable<List<Segment>> GetGroupedSegments(CompetitionSetting competitionSetting)
        {
            return competitionSetting
                .GetAllSegments()
                .OrderBy(segment => segment.SessionNumber)
                .GroupBy(segment => segment.SessionNumber)
                .Select(segments => segments.OrderBy(segment => segment.StartTime).ToList());
        }

        /// <summary>
        /// The filter leaves at most one group, so no ordering across sessions is needed.
        /// </summary>
        private static IEnumerable<List<Segment>> GetGroupedSegments(CompetitionSetting competitionSetting,
            Segment segment)
        {
            return competitionSetting.GetAllSegments()
                .Where(segment1 => segment1.SessionNumber == segment.SessionNumber)
                .GroupBy(segment1 => segment1.SessionNumber)
                .Select(segments => segments.OrderBy(segment1 => segment1.StartTime).ToList());
        }

        /// <summary>
        /// Trailing semicolons are trimmed from the event node id before exactly one is added, so
        /// an id ending in one or more semicolons still gives a single separator before the session
        /// code.
        /// </summary>
        private string GetSessionId(CompetitionSetting competitionSetting, int sessionNumber)
        {
            return TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.EVENT)
                       .TrimEnd(';') + ";" + GetSessionNumber(sessionNumber);
        }

        /// <summary>
        /// Used both for the node's Code and inside its id, so the two always carry the same
        /// session code.
        /// </summary>
        private static string GetSessionNumber(int sessionNumber)
        {
            return "FSK" + sessionNumber.ToTsfSessionNumber();
        }

        /// <summary>
        /// Merges the statuses of a group's segments into one node status.
        /// </summary>
        private TournamentNodeStatusKind GetSessionStatus(IList<Segment> segmentGroup)
        {
            // Takes the first segment's status as the reference and clears the flag if any later
            // segment differs. Callers pass only non-empty groups.
            Segment.ScheduleStatus? status = null;
            var unifiedStatus = true;

            foreach (Segment segment in segmentGroup)
            {
                if (status == null)
                {
                    status = segment.SegmentStatus;
                }
                else if (status != segment.SegmentStatus)
                {
                    unifiedStatus = false;
                }
            }

            // When all segments agree, that shared status is mapped directly.
            if (unifiedStatus)
            {
                return Mapper.Map<TournamentNodeStatusKind>(status);
            }

            // Otherwise the first entry in this priority list found in the group wins. Mixed
            // Protocol and Running gives Running, and mixed Scheduled and Protocol gives
            // Scheduled.
            var statusesFromImportantToUnImportant = new List<Segment.ScheduleStatus>
            {
                Segment.ScheduleStatus.Running,
                Segment.ScheduleStatus.RunningOrder,
                Segment.ScheduleStatus.StartList,
                Segment.ScheduleStatus.DrawSet,
                Segment.ScheduleStatus.Scheduled,
                Segment.ScheduleStatus.Protocol,
                Segment.ScheduleStatus.DetailedProtocol,
                Segment.ScheduleStatus.NotSet
            };
            foreach (Segment.ScheduleStatus segmentStatus in statusesFromImportantToUnImportant)
            {
                Segment segment = segmentGroup.FirstOrDefault(segment1 => segment1.SegmentStatus == segmentStatus);
                if (segment != null)
                {
                    return Mapper.Map<TournamentNodeStatusKind>(segment.SegmentStatus);
                }
            }

            // Reached only when the group's statuses are mixed and none of them appears in the
            // priority list.
            return Mapper.Map<TournamentNodeStatusKind>(Segment.ScheduleStatus.DetailedProtocol);
        }
    }
}
