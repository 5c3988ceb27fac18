/*
 * Builds the schema medals table lines from the whole competition setting.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedalsTable
	{
		IList<medalLineType> CreateMedalsTableFor(CompetitionSetting competitionSetting);
	}
}
