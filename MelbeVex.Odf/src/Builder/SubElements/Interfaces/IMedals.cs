/*
 * Builds schema medals lists, either for one category or for a whole competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedals
	{
		List<medalsType> GetMedals(Category category);

		List<medalsType> GetMedals(CompetitionEvent competition);
	}
}
