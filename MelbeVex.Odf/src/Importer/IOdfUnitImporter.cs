/*
 * Adds one schema schedule unit and returns a bool outcome.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Importer
{
	public interface IOdfUnitImporter
	{
		bool Add(scheduleUnitType scheduleUnit);
	}
}
