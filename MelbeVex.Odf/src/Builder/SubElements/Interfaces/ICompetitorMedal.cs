/*
 * Builds one competitor's schema medal record for a given category from the domain competitor.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ICompetitorMedal
	{
		competitorMedalType CreateCompetitorFor(Infrastructure.DomainModel.Athletes.Competitor entry, Category category);
	}
}
