/*
 * Creates a competitor data athlete builder for a competitor within a category. A matching Dispose
 * method receives such a builder.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    public interface ICompetitorDataAthleteFactory
    {
        ICompetitorDataAthlete CreateFor(Competitor competitor, Category category);

        void Dispose(ICompetitorDataAthlete competitorDataAthlete);
    }
}
