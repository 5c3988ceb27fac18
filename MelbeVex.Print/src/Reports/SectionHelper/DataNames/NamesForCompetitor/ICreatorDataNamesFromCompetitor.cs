/*
 * Converts one Competitor into a dataNames entry, through a method named CreateDataAthleteFrom.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForCompetitor
{
    public interface ICreatorDataNamesFromCompetitor
    {
        dataNames CreateDataAthleteFrom(Competitor competitor);
    }
}
