/*
 * Builds schema teams for a competition event; as in IParticipant, the modification indicator
 * defaults to U.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ITeam
	{
		IList<teamType> CreateTeamsFor(CompetitionEvent competitionEvent, ModificationIndicatorType modificationIndicator = ModificationIndicatorType.U);
	}
}
