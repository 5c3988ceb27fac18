/*
 * Produces the list of dataAthlete entries for a report's athlete section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    public interface IDataAthleteSectionCreator
    {
        IList<dataAthlete> CreateAthletes();
    }
}
