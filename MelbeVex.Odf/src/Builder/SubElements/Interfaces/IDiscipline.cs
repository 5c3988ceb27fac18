/*
 * Builds the schema medallists discipline block from a whole competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IDiscipline
	{
		medallistsDisciplineType CreateDisciplineFor(CompetitionEvent competitionEvent);
	}
}
