/*
 * Creates the three importer kinds for one competition event. Each kind has a Dispose overload of
 * matching type, so a caller pairs every creation with the Dispose for that type.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Odf.Importer
{
	public interface IOdfUnitImporterFactory
	{
		IOdfUnitImporter Create(CompetitionEvent competition);
		IOdfTeamImporter CreateTeamImporter(CompetitionEvent competition);
		IOdfUnitFromParticImporter CreateUnitFromPartic(CompetitionEvent competition);
		void Dispose(IOdfUnitImporter importer);
		void Dispose(IOdfTeamImporter importer);
		void Dispose(IOdfUnitFromParticImporter importer);
	}
}
