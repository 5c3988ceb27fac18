/*
 * Builds the C21C1 legend: at most one row, the dash for unavailable information, added only when
 * LegendTypeCache holds InformationNotAvailable; otherwise an empty list is returned.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.C21C1)]
public class EntryDataCheckListPerson : ILegendSectionCreator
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
        if (LegendTypeCache.HasLegendType(LegendType.InformationNotAvailable))
        {
            yield return new legend("-", "Information not available");
        }
    }
}
