/*
 * Builds the legend for a single segment's results from the types recorded in LegendTypeCache, in
 * the order DQB, DSQ, Q, WD. The qualification entry appears only for a short segment, and its
 * text depends on the category type.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    [OrisCode(PrintTable.ocQuWettkampf)]
    public class SegmentResults : ILegendSectionCreator
    {
        private readonly Segment _segment;

        public ILegendTypeCache LegendTypeCache { get; set; }

        public SegmentResults(Segment segment)
        {
            _segment = segment;
        }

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
            // Dance and DanceUnderSkill categories give "Qualified for Free Dance". Any other
            // type, or a missing ParentCategory, gives "Qualified for Free Skating".
            if (LegendTypeCache.HasLegendType(LegendType.Qualified) && _segment.IsShortSegment())
                resultList.Add(new legend("Q", string.Format("Qualified for Free {0}", _segment.ParentCategory?.Type == Category.Types.Dance || _segment.ParentCategory?.Type == Category.Types.DanceUnderSkill ? "Dance" : "Skating")));
            if (LegendTypeCache.HasLegendType(LegendType.WithDrawn))
                resultList.Add(new legend("WD", "Withdrawn"));
        }
    }
}
