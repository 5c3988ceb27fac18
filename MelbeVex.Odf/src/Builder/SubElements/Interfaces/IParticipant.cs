/*
 * Builds schema participants for a competition event; the modification indicator defaults to U
 * when the caller passes none.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IParticipant
	{
		IList<participantType> CreateParticipantsFor(CompetitionEvent competitionEvent, ModificationIndicatorType modificationIndicator = ModificationIndicatorType.U);
	}
}
