/*
 * Supplies the start-list and detailed start-list notes by passing the segment and its parent
 * event to the inherited GetNotes, so the timing line comes from the segment's computed schedule.
 * The inherited SegmentScheduleCalcFactory must be set before CreateNotesSection is called.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.StartList, PrintTable.DetailedStartList)]
    public class StartListTime : NotesBaseSectionCreator, INotesSectionCreator
    {
        private readonly Segment _segment;

        public StartListTime(Segment segment)
        {
            _segment = segment;
        }

        public IList<notes> CreateNotesSection()
        {
            var competitionEvent = _segment.ParentCategory.ParentEvent;

            return GetNotes(competitionEvent, _segment);
        }
    }
}
