/*
 * Returns a single legend-head row with the title "Legend:" and a column count given as the string
 * "4".
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.LegendHead
{
    public class LegendHeadSectionCreator : ILegendHeadSectionCreator
    {
        public IList<legendhead> CreateLegendHeadSection()
        {
            var legendHead = new legendhead
                                 {
                                     L_Titel = "Legend:", 
                                     L_Columns = "4"
                                 };

            return new List<legendhead> { legendHead };
        }
    }
}
