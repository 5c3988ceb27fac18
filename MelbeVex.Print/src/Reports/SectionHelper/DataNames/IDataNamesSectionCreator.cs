/*
 * Produces the list of dataNames entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames
{
    public interface IDataNamesSectionCreator
    {
        IList<dataNames> CreateNames();
    }
}
