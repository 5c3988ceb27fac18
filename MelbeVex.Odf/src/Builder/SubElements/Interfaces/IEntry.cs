/*
 * Builds a list of schema entries from one category; ITeamEntry has the same shape.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IEntry
	{
		IList<EntriesEntry> CreateEntriesFor(Category category);
	}
}
