/*
 * Builds the list of schema medals for one category.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedal
	{
		List<medalType> GetMedals(Category category);
	}
}
