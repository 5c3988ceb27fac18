/*
 * Converts one Person into a dataAthlete entry of the report document.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.AthletesForCompetitor
{
    public interface IDataAthleteForPerson
    {
        dataAthlete CreateDataAthleteFrom(Person person);
    }
}
