/*
 * Builds schema team entries for one category, in the same shape as IEntry.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ITeamEntry
	{
		IList<EntriesEntry> CreateTeamEntriesFor(Category category);
	}
}
