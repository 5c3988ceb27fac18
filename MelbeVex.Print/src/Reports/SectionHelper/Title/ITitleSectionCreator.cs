/*
 * Produces the list of title entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Title
{
    public interface ITitleSectionCreator
    {
        IList<title> CreateTitleSection();
    }
}
