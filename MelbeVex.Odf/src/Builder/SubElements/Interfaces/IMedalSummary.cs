/*
 * Builds the schema medal number summary from the whole competition setting rather than from a
 * single category.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedalSummary
	{
		IList<medalNumberType> CreateMedalSummaryFor(CompetitionSetting competitionSetting);
	}
}
