/*
 * Builds the fixed C31A legend of five rows in a set order: the dash for unavailable information,
 * the entry statuses CNF and ENT, and the gender codes F and M. No competition data or cache is
 * consulted.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.C31A)]
public class Entries : ILegendSectionCreator
{
    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegendForC31A());
        return result;
    }

    private static IEnumerable<legend> GetLegendForC31A()
    {
        yield return new legend("-", "Information not available");
        yield return new legend("CNF", "Confirmed");
        yield return new legend("ENT", "Entered");
        yield return new legend("F", "Female");
        yield return new legend("M", "Male");
    }
}
