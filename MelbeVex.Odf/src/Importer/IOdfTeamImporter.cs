/*
 * Turns schema teams into domain teams one at a time and exposes the competition it works with.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Importer
{
	public interface IOdfTeamImporter
	{
		CompetitionEvent Competition { get; }

		Team Add(teamType isAny);
	}
}
