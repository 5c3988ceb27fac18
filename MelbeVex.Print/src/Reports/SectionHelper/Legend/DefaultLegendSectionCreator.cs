/*
 * Legend creator that supplies no entries: CreateLegendSection returns null, not an empty list.
 */
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

public class DefaultLegendSectionCreator : ILegendSectionCreator
{
    public IList<legend> CreateLegendSection()
    {
        return null;
    }
}
