/*
 * Builds the list of schema extended result data for one competitor result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IExtendedResult
	{
		List<extendedResultsDataType> GetExtendedResult(CompetitorResult competitorResult);
	}
}
