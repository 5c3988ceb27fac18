/*
 * Builds a medal event record for either a single category or a whole team competition. Each
 * record holds the result system code, the date of the last segment's start, the medals from
 * IMedals and the name. Both overloads take the code at category level.
 */
using System.Linq;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class Event : IEvent
    {
        public IMedals Medals { get; set; }
        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public medalseventType GetMedalEvent(Category category)
        {
            // The date comes from the last segment in the Segments list, not the latest by time.
            // It is null only when there are no segments; a segment without StartTime gives the
            // default DateTime instead.
            System.DateTime? lastStart = category.Segments.LastOrDefault()?.StartTime.GetValueOrDefault();
            medalseventType result = new medalseventType
            {
                Code = ResultSystemCode.GetFrom(category, Level.Category),
                Date = lastStart.HasValue ? OdfDateTimeFormatter.GetOdfDate(lastStart.Value) : null,
                Medal = Medals.GetMedals(category).ToArray(),
                EventName = category.Name
            };

            return result;
        }

        public medalseventType GetMedalEvent(CompetitionEvent competitionEvent)
        {
            // The team overload uses the competition's last segment, with the same null and
            // default-date handling.
            System.DateTime? lastStart = competitionEvent.GetLastSegmentOfCompetition()?.StartTime.GetValueOrDefault();
            medalseventType result = new medalseventType
            {
                Code = ResultSystemCode.GetFrom(competitionEvent, Level.Category),
                Date = lastStart.HasValue ? OdfDateTimeFormatter.GetOdfDate(lastStart.Value) : null,
                Medal = Medals.GetMedals(competitionEvent).ToArray(),
                EventName = competitionEvent.Name
            };

            return result;
        }
    }
}
