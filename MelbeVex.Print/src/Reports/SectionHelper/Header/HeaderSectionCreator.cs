/*
 * Builds a one-row header section whose first header line is the competition event name. The
 * segment and category constructors both resolve to the owning event, so all three constructors
 * give the same header for the same event.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Header
{
    public class HeaderSectionCreator : IHeaderSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;

        public HeaderSectionCreator(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public HeaderSectionCreator(Segment segment)
        {
            _competitionEvent = segment.ParentCategory.ParentEvent;
        }

        public HeaderSectionCreator(Category category)
        {
            _competitionEvent = category.ParentEvent;
        }

        public IList<header> CreateHeaderSection()
        {
            // Only h_header1 is set, and all other header fields keep their defaults.
            header header = new header
                                {
                                    h_header1 = _competitionEvent.Name
                                };

            return new List<header> { header };
        }
    }
}
