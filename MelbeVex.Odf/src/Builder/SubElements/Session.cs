/*
 * Builds the session elements of an ODF message from competition segments. Both public entry
 * points collect segments, group them by session number with each group ordered by start time, and
 * pass the groups to one shared builder. The builder makes one SessionType per group. It takes the
 * code and start from the earliest segment and the end from the schedule computed for the latest.
 * The name is joined from segment names, and the medal value is counted from segments that end a
 * category or team competition. The common-codes object and schedule calculator are created once
 * per call and handed back to their factories after all groups are built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class Session : ISession
    {
        private readonly OdfMessageParameter _odfMessageParameter;
        /// <summary>
        /// CommonCodesFactory, OdfDateTimeFormatter, ResultSystemCode and
        /// SegmentScheduleCalcFactory are called without null checks, so they must be assigned
        /// before CreateSessionsFor is used.
        /// </summary>
        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IMapper Mapper { get; set; }
        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public Session(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        public IList<SessionType> CreateSessionsFor(Infrastructure.DomainModel.Competition.Segment segment)
        {
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            // Only segments sharing the given segment's session number pass the filter, so the
            // result holds at most one session, covering that segment and every other segment
            // scheduled in the same session.
            var groupedSegments = competitionSetting.GetAllSegments()
                .Where(segment1 => segment1.SessionNumber == segment.SessionNumber)
                .GroupBy(segment1 => segment1.SessionNumber)
                .Select(segments => segments.OrderBy(segment1 => segment1.StartTime).ToList());
            return CreateSessionFor(groupedSegments, competitionSetting);
        }

        public IList<SessionType> CreateSessionsFor(CompetitionEvent competitionEvent)
        {
            var competitionSetting = competitionEvent.CompetitionSetting;
            // Sorting before grouping makes sessions come out in ascending session-number order,
            // because GroupBy keeps groups in the order their keys first appear.
            var groupedSegments = competitionSetting.GetAllSegments().OrderBy(segment => segment.SessionNumber)
                .GroupBy(segment => segment.SessionNumber)
                .Select(segments => segments.OrderBy(segment => segment.StartTime).ToList());
            return CreateSessionFor(groupedSegments, competitionSetting);
        }

        private IList<SessionType> CreateSessionFor(IEnumerable<List<Infrastructure.DomainModel.Competition.Segment>> groupedSegments, CompetitionSetting competitionSetting)
        {
            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
            var segmentSchedule = SegmentScheduleCalcFactory.Create();
            var sessionTypes = new List<SessionType>();

            foreach (var groupedSegment in groupedSegments)
            {
                var segments = groupedSegment;
                var firstSegment = segments.FirstOrDefault();
                // A group that is empty or starts with a null entry is skipped rather than
                // producing a session.
                if (firstSegment == null) continue;
                var lastSegment = segments.Last();
                // A missing start time falls back to the default DateTime instead of failing.
                var sessionType = new SessionType
                    {
                        SessionCode = "FSK" + firstSegment.SessionNumber.ToOdfSessionNumber(),
                        Venue = competitionSetting.Odf?.VenueCode,
                        VenueName = commonCodes.GetVenueName(),
                        StartDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(firstSegment.StartTime.GetValueOrDefault())
                    };

                // The end comes from the schedule of the latest-starting segment; when that
                // schedule has no end time, EndDate stays unset.
                var timeSchedule = segmentSchedule.CreateTimeSchedule(lastSegment);
                if (timeSchedule.EndTime.HasValue)
                    sessionType.EndDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(timeSchedule.EndTime.GetValueOrDefault());

                var stringBuilder = new StringBuilder();
                // The medal value starts at Item0 and is stepped once by GetMedalType for each
                // medal-deciding segment in the session.
                var medalType = unitMedalType.Item0;
                var competitionEvent = firstSegment.ParentCategory.ParentEvent;

                if (competitionEvent.IsTeamCompetition)
                {
                    // A team competition session is named after the event alone, and only segments
                    // the event reports as its last team segment count toward the medal.
                    stringBuilder.Append(competitionEvent.Name);

                    foreach (var segment in segments.Where(segment => competitionEvent.IsTeamCompetitionLastSegment(segment)))
                    {
                        sessionType.MedalSpecified = true;
                        medalType = GetMedalType(medalType);
                    }
                }
                else
                {
                    foreach (var segment in segments)
                    {
                        // Short names are joined in start-time order with " / " between them, so
                        // two segments with names A and B give "A / B".
                        stringBuilder.Append(commonCodes.GetEventUnitShortName(competitionEvent, ResultSystemCode.GetFrom(segment)));
                        if (!segment.Equals(segments.Last()))
                            stringBuilder.Append(" / ");

                        // A segment that is the last of its category marks the session as a medal
                        // session.
                        if (segment.ParentCategory.IsLastSegment(segment))
                        {
                            sessionType.MedalSpecified = true;
                            medalType = GetMedalType(medalType);
                        }
                    }
                }
                sessionType.Medal = (int)medalType;

                // For multi-sport competitions the assembled name is discarded and replaced by
                // "Session " plus the formatted session number.
                if (competitionEvent.CompetitionSetting.IsMultiSportCompetition())
                {
                    stringBuilder.Clear();
                    stringBuilder.Append("Session " + firstSegment.SessionNumber.ToOdfSessionNumber());
                }

                sessionType.SessionName = new[] { new sessionNameType { Language = "ENG", Value = stringBuilder.ToString() } };

                sessionTypes.Add(sessionType);
            }

            // Both helpers go back to their factories only after every group is built, since each
            // loop pass reuses them.
            SegmentScheduleCalcFactory.Dispose(segmentSchedule);
            CommonCodesFactory.Dispose(commonCodes);
            return sessionTypes;
        }

        /// <summary>
        /// Counts medal segments with a capped step: no calls leave Item0, one gives Item1, two
        /// give Item2, and three or more stay at Item3; any unlisted value resets to Item0.
        /// </summary>
        private static unitMedalType GetMedalType(unitMedalType medalType)
        {
            switch (medalType)
            {
                case unitMedalType.Item0:
                    return unitMedalType.Item1;
                case unitMedalType.Item1:
                    return unitMedalType.Item2;
                case unitMedalType.Item2:
                case unitMedalType.Item3:
                    return unitMedalType.Item3;
                default:
                    return unitMedalType.Item0;
            }
        }
    }
}
