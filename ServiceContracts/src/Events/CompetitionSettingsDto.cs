/*
 * One competition settings entry, as listed by GetCompetitionSettingsResponse, with display name,
 * season, type, language, a current flag and an Odf competition code, keyed by an Identifier
 * object.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Events
{
    public class CompetitionSettingsDto
    {
        public AdditionalLanguage AdditionalLanguage { get; set; }

        public CompetitionType CompetitionType { get; set; }

        public string DisplayName { get; set; }

        public bool IsCurrent { get; set; }

        public string OdfCompetitionCode { get; set; }

        public Season Season { get; set; }

        public Identifier SettingsId { get; set; }
    }
}
