/*
 * Builds the OAC program-components legend, a single fixed row for TCS, the total program
 * component score; no competition data or cache is read.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.OAC_ProgramComponents)]
public class OacProgramComponents : ILegendSectionCreator
{
    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        return result;
    }

    private static IEnumerable<legend> GetLegend()
    {
        yield return new legend("TCS", "Total Program Component Score");
    }
}
