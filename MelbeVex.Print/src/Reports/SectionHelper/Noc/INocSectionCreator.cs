/*
 * Produces the list of nocs entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Noc
{
    public interface INocSectionCreator
    {
        IList<nocs> CreateNocs();
    }
}
