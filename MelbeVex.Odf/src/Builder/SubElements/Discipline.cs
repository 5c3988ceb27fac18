/*
 * Builds the medallists discipline summary for the whole competition setting reached from one
 * event. It counts medal events, collects a medal event for each finished one via IEvent, and
 * orders those by when their last segment ends. A team competition counts as one event as a whole,
 * while any other competition counts each of its categories separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class Discipline : IDiscipline
    {
        public IEvent Event { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public medallistsDisciplineType CreateDisciplineFor(CompetitionEvent competitionEvent)
        {
            medallistsDisciplineType result = new medallistsDisciplineType();

            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;

            result.Code = ResultSystemCode.GetFrom(competitionEvent, Level.Competition);

            // E.g. one finished team competition plus a competition with two categories, one of
            // them finished, gives TotalEvents 3 and FinishedEvents 2.
            int totalEvents = 0;
            int finishedEvents = 0;
            List<KeyValuePair<DateTime, medalseventType>> events = [];
            foreach (CompetitionEvent competition in competitionSetting.Competitions)
            {
                if (competition.IsTeamCompetition)
                {
                    totalEvents++;
                    if (IsFinishedTeamEvent(competition))
                    {
                        medalseventType eventType = Event.GetMedalEvent(competition);
                        // The sort key is the scheduled end of the last segment; with no last
                        // segment DateTime.MinValue is used, which places that event first.
                        events.Add(new KeyValuePair<DateTime, medalseventType>(competition.GetLastSegmentOfCompetition()?.SegmentSchedule.EndTime ?? DateTime.MinValue, eventType));
                        finishedEvents++;
                    }
                    // Team competitions skip the per-category loop, so their categories are not
                    // counted again.
                    continue;
                }

                foreach (Category category in competition.Categories)
                {
                    totalEvents++;
                    if (IsFinished(category))
                    {
                        medalseventType medalEvent = Event.GetMedalEvent(category);
                        events.Add(new KeyValuePair<DateTime, medalseventType>(category.GetLastSegment()?.SegmentSchedule.EndTime ?? DateTime.MinValue, medalEvent));
                        finishedEvents++;
                    }
                }
            }

            result.TotalEvents = totalEvents;
            // The Specified flags make the XML serializer write the counts, even when they are
            // zero.
            result.TotalEventsSpecified = true;
            result.FinishedEvents = finishedEvents;
            result.FinishedEventsSpecified = true;

            // OrderBy is stable, so events with equal end times keep the order in which they were
            // collected.
            result.Event = events.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToArray();

            return result;
        }


        private static bool IsFinished(Category category)
        {
            Segment lastSegment = category.GetLastSegment();
            return lastSegment != null && lastSegment.IsFinished();
        }

        /// <summary>
        /// A team event counts as finished only when its last segment exists and reports
        /// IsFinished.
        /// </summary>
        private static bool IsFinishedTeamEvent(CompetitionEvent competition)
        {
            bool lastSegmentOfTeamEventCompetitionFinished = competition.GetLastSegmentOfCompetition()?.IsFinished() ?? false;
            return competition.IsTeamCompetition && lastSegmentOfTeamEventCompetitionFinished;
        }
    }
}
