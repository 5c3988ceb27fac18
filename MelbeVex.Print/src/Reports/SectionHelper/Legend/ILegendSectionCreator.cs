/*
 * Produces the list of legend entries, using the report document's own legend type.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    public interface ILegendSectionCreator
    {
        IList<MelbeVex.Print.ReportDocument.legend> CreateLegendSection();
    }
}
