/*
 * Produces the list of dataSchedule entries for a report's schedule section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataSchedule
{
    public interface IDataScheduleSectionCreator
    {
        IList<dataSchedule> CreateScheduleFrom();
    }
}
