/*
 * Produces printinfo entries without parameters, unlike the base creator variant.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo
{
    public interface IPrintInfoSectionCreator
    {
        IList<printinfo> CreatePrintInfoSection();
    }
}
