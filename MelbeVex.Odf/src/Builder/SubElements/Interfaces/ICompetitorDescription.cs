/*
 * Builds a schema competitor description from a domain competitor alone, with no event context.
 */
using MelbeVex.Odf.Schema;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ICompetitorDescription
	{
		competitorDescriptionType GetCompetitorDescription(Infrastructure.DomainModel.Athletes.Competitor competitor);
	}
}
