/*
 * Produces the list of dataElementsValues entries for a report's list-of-elements section.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.dataListOfElements
{
    public interface IDataListOfElementsSectionCreator
    {
        IList<dataElementsValues> CreateListOfElementsSection();
    }
}
