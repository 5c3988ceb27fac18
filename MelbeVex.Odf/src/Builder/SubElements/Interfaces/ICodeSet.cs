/*
 * Builds schema code sets for a competition event, with one list-returning method per code kind;
 * the five methods line up with the SubCodeType members.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ICodeSet
	{
		IList<codeSetType> CreateCompetitionCodeSet(CompetitionEvent competitionEvent);
		IList<codeSetType> CreateCountryCodeSet(CompetitionEvent competitionEvent);
		IList<codeSetType> CreateEventCodeSet(CompetitionEvent competitionEvent);
		IList<codeSetType> CreateEventUnitCodeSet(CompetitionEvent competitionEvent);
		IList<codeSetType> CreatePhaseCodeSet(CompetitionEvent competitionEvent);
	}
}
