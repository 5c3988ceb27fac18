/*
 * Produces a single dataAthlete through a parameterless CreateFor call.
 */
namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    public interface ICompetitorDataAthlete
    {
        MelbeVex.Print.ReportDocument.dataAthlete CreateFor();
    }
}
