/*
 * Builds the OAC list-of-judges legend, a single fixed row marking S as a substitute judge; no
 * competition data or cache is read.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.OAC_ListOfJudges)]
public class OacListOfJudges : ILegendSectionCreator
{
    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        return result;
    }

    private static IEnumerable<legend> GetLegend()
    {
        yield return new legend("S", "Substitute Judge");
    }
}
