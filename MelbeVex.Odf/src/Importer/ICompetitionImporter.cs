/*
 * Creates a domain competition event from a schema message body through two entry points.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Importer
{
	public interface ICompetitionImporter
	{
		CompetitionEvent CreateCompetitionFrom(bodyType body);
		CompetitionEvent CreateTeamsFrom(bodyType body);
	}
}
