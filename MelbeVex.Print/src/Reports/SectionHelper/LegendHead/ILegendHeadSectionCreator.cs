/*
 * Produces the list of legendhead entries for a report's legend heading.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.LegendHead
{
    public interface ILegendHeadSectionCreator
    {
        IList<legendhead> CreateLegendHeadSection();
    }
}
