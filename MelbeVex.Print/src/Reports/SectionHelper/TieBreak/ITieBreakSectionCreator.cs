/*
 * Produces the tiebreaks entries as a concrete List rather than an IList.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.TieBreak
{
    public interface ITieBreakSectionCreator
    {
        List<tiebreaks> CreateTieBreakSection();
    }
}
