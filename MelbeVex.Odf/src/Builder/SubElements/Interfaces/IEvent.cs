/*
 * Builds a schema medal event from either one category or a whole competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IEvent
	{
		medalseventType GetMedalEvent(Category category);
		medalseventType GetMedalEvent(CompetitionEvent competition);
	}
}
