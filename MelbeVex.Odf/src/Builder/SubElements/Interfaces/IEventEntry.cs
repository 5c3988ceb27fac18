/*
 * Builds extended entry data for a competitor in a category. One overload adds an order value. The
 * New variant returns entry-specific items and includes the Rsc code only when addRscCode is true.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IEventEntry
	{
		extendedDataType[] GetEntryInformation(Infrastructure.DomainModel.Athletes.Competitor competitor, Category category);
		extendedDataType[] GetEntryInformation(Infrastructure.DomainModel.Athletes.Competitor competitor, Category category, int order);
		EntryExtendedEntry[] GetEntryInformationNew(Infrastructure.DomainModel.Athletes.Competitor competitor, Category category, int order, bool addRscCode = false);
	}
}
