/*
 * Int-keyed entity pairing a competition setting with a bios-link switch; the parameterless
 * constructor leaves the setting null, and the other sets it.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Website
{
    public class WebsiteCompetition : DomainObject<int>
    {
        public virtual bool BiosLinkActivator { get; set; }

        public virtual CompetitionSetting CompetitionSetting { get; set; }

        public WebsiteCompetition()
        {
        }

        public WebsiteCompetition(CompetitionSetting competitionSetting)
        {
            CompetitionSetting = competitionSetting;
        }
    }
}
