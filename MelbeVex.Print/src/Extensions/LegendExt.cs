/*
 * Maps a performance status onto the legend type cache. Withdrawn, disqualified and disqualified
 * for unsportsmanlike each add the LegendType of the same name. Any other status falls through the
 * switch and leaves the cache unchanged.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Reports.SectionHelper.Legend;

namespace MelbeVex.Print.Extensions
{
    public static class LegendExt
    {
        public static void AddToLegend(this PerformanceStatus value, ILegendTypeCache legendTypeCache)
        {
            switch (value)
            {
                case PerformanceStatus.WithDrawn:
                    legendTypeCache.AddToLegend(LegendType.WithDrawn);
                    break;
                case PerformanceStatus.Disqualified:
                    legendTypeCache.AddToLegend(LegendType.Disqualified);
                    break;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    legendTypeCache.AddToLegend(LegendType.DisqualifiedForUnsportsmanlike);
                    break;
            }
        }
    }
}
