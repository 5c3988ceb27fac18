/*
 * Builds the schema medal standings for one category as a list.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedalStandings
	{
		IList<medalStandingsType> CreateMedalsStandingsFor(Category category);
	}
}
