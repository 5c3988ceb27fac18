/*
 * Builds printinfo entries from an rsc code, an oris code and a multi-sport flag supplied by the
 * caller.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base
{
    public interface IPrintInfoBaseSectionCreator
    {
        IList<printinfo> CreatePrintInfoSection(string rscCode, string orisCode, bool isMultiSport);
    }
}
