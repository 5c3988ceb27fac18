/*
 * Gives sub-element builders one rule for the identifier written for a person or competitor. It
 * uses the accreditation id for the competition unless the message is for export and the
 * competition is multi-sport. In that case it uses the federation id passed through RemoveIsuFs.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class SubElementBase
    {
        private readonly OdfMessageParameter _odfMessageParameter;

        public SubElementBase(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        protected string GetCode(Person person, CompetitionSetting competitionSetting)
        {
            // A person with no accreditation for the competition yields null here, while a missing
            // federation id in the export branch yields an empty string.
            if (!_odfMessageParameter.IsForExport || !competitionSetting.IsMultiSportCompetition())
                return person.GetAccreditation(competitionSetting)?.AccreditationId;
            else
                return person.FederationId?.RemoveIsuFs() ?? string.Empty;
        }

        protected string GetCode(Competitor competitor, CompetitionSetting competitionSetting)
        {
            // Same rule as the person overload, with the federation id taken from the competitor's
            // GetFederationId.
            if (!_odfMessageParameter.IsForExport || !competitionSetting.IsMultiSportCompetition())
                return competitor.GetAccreditation(competitionSetting)?.AccreditationId;
            else
                return competitor.GetFederationId().RemoveIsuFs();
        }
    }
}
