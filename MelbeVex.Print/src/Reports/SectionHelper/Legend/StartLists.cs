/*
 * Serves the segment start list, the medal ceremony start list and the rink entries reports. Its
 * legend holds only a "WD" entry, added when a withdrawal was recorded in LegendTypeCache, and is
 * otherwise empty.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    [OrisCode(PrintTable.ocSgSegmentStartlist, PrintTable.ocSgMedalCeremonyStartlist, PrintTable.ocSgRinkEntries)]
    public class StartLists : ILegendSectionCreator
    {
        public ILegendTypeCache LegendTypeCache { get; set; }

        public IList<legend> CreateLegendSection()
        {
            var legends = new List<legend>();

            if (LegendTypeCache.HasLegendType(LegendType.WithDrawn))
                legends.Add(new legend("WD", "Withdrawn"));

            return legends;
        }
    }
}
