/*
 * Builds schema session lists for one segment or a whole competition event. The interface is
 * tagged for result, current, stats, medals, medallists, local on and off, and participant
 * documents.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT, documentTypeType.DT_STATS,
		documentTypeType.DT_MEDALLISTS, documentTypeType.DT_MEDALLISTS_DAY, documentTypeType.DT_LOCAL_ON,
		documentTypeType.DT_LOCAL_OFF, documentTypeType.DT_PARTIC, documentTypeType.DT_PARTIC_UPDATE,
		documentTypeType.DT_MEDALS, documentTypeType.DT_MEDALLISTS })]
	public interface ISession
	{
		IList<SessionType> CreateSessionsFor(Segment segment);
		IList<SessionType> CreateSessionsFor(CompetitionEvent competitionEvent);
	}
}
