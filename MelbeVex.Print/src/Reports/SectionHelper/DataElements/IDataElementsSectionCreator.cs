/*
 * Produces the list of dataElements entries for a report's elements section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataElements
{
    public interface IDataElementsSectionCreator
    {
        IList<dataElements> CreateDataElementsFrom();
    }
}
