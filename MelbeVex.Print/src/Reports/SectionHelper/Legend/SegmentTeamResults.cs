/*
 * Builds the legend for team segment results from the types recorded in LegendTypeCache, in the
 * order DQB, DSQ, WD. It has no qualification entry, and it returns an empty list when none of
 * these types was recorded.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    [OrisCode(PrintTable.ocQuWettkampfAblaufmannschaft)]
    public class SegmentTeamResults : ILegendSectionCreator
    {
        public ILegendTypeCache LegendTypeCache { get; set; }

        public IList<legend> CreateLegendSection()
        {
            List<legend> legends = new List<legend>();

            GetLegend(legends);

            return legends;
        }

        private void GetLegend(ICollection<legend> resultList)
        {
            if (LegendTypeCache.HasLegendType(LegendType.DisqualifiedForUnsportsmanlike))
                resultList.Add(new legend("DQB", "Disqualified for unsportsmanlike behaviour"));
            if (LegendTypeCache.HasLegendType(LegendType.Disqualified))
                resultList.Add(new legend("DSQ", "Disqualified"));
            if (LegendTypeCache.HasLegendType(LegendType.WithDrawn))
                resultList.Add(new legend("WD", "Withdrawn"));
        }
    }
}
