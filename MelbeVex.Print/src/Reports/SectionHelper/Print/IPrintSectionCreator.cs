/*
 * Produces the list of Print entries, using the report document's own Print type.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    public interface IPrintSectionCreator
    {
        IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection();
    }
}
