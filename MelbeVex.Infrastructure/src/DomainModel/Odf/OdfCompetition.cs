/*
 * Holds a competition code and a venue code tied to one CompetitionSetting; the constructors
 * differ only in where that setting comes from.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Odf;

public class OdfCompetition : DomainObject<int>
{
    public OdfCompetition()
    {
    }

    public OdfCompetition(CompetitionEvent competition)
    {
        // Copies the event's CompetitionSetting reference; both codes stay null until set.
        CompetitionSetting = competition.CompetitionSetting;
    }

    public OdfCompetition(CompetitionSetting competitionSetting)
    {
        CompetitionSetting = competitionSetting;
    }

    public virtual CompetitionSetting CompetitionSetting { get; set; }
    public virtual string CompetitionCode { get; set; }
    public virtual string VenueCode { get; set; }
}
