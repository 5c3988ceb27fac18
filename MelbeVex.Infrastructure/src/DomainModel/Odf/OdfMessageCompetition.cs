/*
 * Message tied to a CompetitionSetting, kept in the CompetitionSettings property; the common
 * fields go through the OdfMessage constructor.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Odf;

public class OdfMessageCompetition : OdfMessage
{
    public OdfMessageCompetition()
    {
    }

    public OdfMessageCompetition(bool messageIsPublished, string odfMessageType, int version, CompetitionSetting competition) : base(messageIsPublished, odfMessageType, version)
    {
        // The parameter named competition is a CompetitionSetting, not an event.
        CompetitionSettings = competition;
    }

    #region CompetitionSettings
    public virtual CompetitionSetting CompetitionSettings { get; set; }
    #endregion
}
