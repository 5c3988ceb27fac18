/*
 * Converts one Person into a dataNames entry, whose parameter is named competitor.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForPerson
{
    public interface ICreatorDataNamesFromPerson
    {
        dataNames CreateDataAthleteFrom(Person competitor);
    }
}
