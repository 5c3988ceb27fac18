/*
 * Produces the list of dataUnits entries for a report's units section.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataUnits
{
    public interface IDataUnitsSectionCreator
    {
        IList<dataUnits> CreateDataUnits();
    }
}
