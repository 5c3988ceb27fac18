/*
 * Builds the OAC technical-elements legend, a single fixed row for TES, the total element score;
 * no competition data or cache is read.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.OAC_TechnicalElements)]
public class OacTechnicalElements : ILegendSectionCreator
{
    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        return result;
    }

    private static IEnumerable<legend> GetLegend()
    {
        yield return new legend("TES", "Total Element Score");
    }
}
