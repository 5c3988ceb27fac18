/*
 * Builds schema schedule units for one segment or a whole competition event; the interface is
 * tagged only for schedule and schedule update documents.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_SCHEDULE, documentTypeType.DT_SCHEDULE_UPDATE })]
	public interface IUnit
	{
		IList<scheduleUnitType> CreateUnitsFor(Segment segment);

		IList<scheduleUnitType> CreateUnitsFor(CompetitionEvent competitionEvent);
	}
}
