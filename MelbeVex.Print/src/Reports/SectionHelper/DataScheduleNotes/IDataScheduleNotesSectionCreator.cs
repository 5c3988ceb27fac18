/*
 * Produces the list of dataScheduleNotes entries accompanying a report's schedule section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataScheduleNotes
{
    public interface IDataScheduleNotesSectionCreator
    {
        IList<dataScheduleNotes> CreateScheduleNotes();
    }
}
