/*
 * Builds the schema message body header for a document type and message parameters, scoped either
 * to a competition setting or to one competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IOdfHeader
	{
		bodyType GenerateHeader(documentTypeType documentType, OdfMessageParameter odfMessageParameter, CompetitionSetting competitionSetting);
		bodyType GenerateHeader(documentTypeType documentType, OdfMessageParameter odfMessageParameter, CompetitionEvent competitionEvent);
	}
}
