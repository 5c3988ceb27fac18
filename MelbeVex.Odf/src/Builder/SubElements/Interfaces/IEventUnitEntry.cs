/*
 * Builds schema event unit entries for an entry in a segment at a time entry. The interface is
 * tagged for result, current, local on and off, and participant documents.
 */
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT, documentTypeType.DT_LOCAL_ON,
		documentTypeType.DT_LOCAL_OFF, documentTypeType.DT_PARTIC, documentTypeType.DT_PARTIC_UPDATE })]
	public interface IEventUnitEntry
	{
		IList<eventUnitEntryType> GetEventUnitEntryTypeList(Infrastructure.DomainModel.Competition.Entry entry, Infrastructure.DomainModel.Competition.Segment segment, Infrastructure.DomainModel.TimeSchedule.TimeEntry timeEntry);
	}
}
