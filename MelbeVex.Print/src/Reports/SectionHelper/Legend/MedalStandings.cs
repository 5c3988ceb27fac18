/*
 * Builds the medal-standings legend for both OUC18A tables: B, G, S and Tot. always appear in that
 * order, preceded by the equal-sign explanation and a blank row only when the cache has recorded
 * EqualSign.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.OUC18A, PrintTable.OUC18A_NOC)]
public class MedalStandings : ILegendSectionCreator
{
    /// <summary>
    /// Must be assigned before CreateLegendSection, since GetLegend reads it.
    /// </summary>
    public ILegendTypeCache LegendTypeCache { get; set; }

    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        return result;
    }

    private IEnumerable<legend> GetLegend()
    {
        if (LegendTypeCache.HasLegendType(LegendType.EqualSign))
        {
            yield return new legend("=", "Equal sign indicates that two or more NOCs share the same rank by total");
            yield return new legend("", "");
        }
        yield return new legend("B", "Bronze");
        yield return new legend("G", "Gold");
        yield return new legend("S", "Silver");
        yield return new legend("Tot.", "Total");
    }
}
