/*
 * Produces the list of dataNoEntries entries for a report's entries section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataNoEntries
{
    public interface IDataNocEntriesSectionCreator
    {
        IList<dataNoEntries> CreateDataNocEntries();
    }
}
