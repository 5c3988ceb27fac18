/*
 * Builds a schema competitor result in one of two ways: from a scored competitor result with its
 * time entry, or from an entry and a competitor. The interface is tagged for result and current
 * documents.
 */
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT })]
	public interface ICompetitor
	{
		competitorResultsType CreateCompetitorFor(Infrastructure.DomainModel.Performance.CompetitorResult competitorResult, Infrastructure.DomainModel.TimeSchedule.TimeEntry timeEntry);
		competitorResultsType CreateCompetitorFor(Infrastructure.DomainModel.Competition.Entry entry, Infrastructure.DomainModel.Athletes.Competitor competitor);
	}
}
