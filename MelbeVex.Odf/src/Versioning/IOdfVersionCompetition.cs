using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using NHibernate;

namespace MelbeVex.Odf.Versioning
{
    /// <summary>
    /// Stamps a competition message with the next version number for its document type.
    /// </summary>
    public interface IOdfVersionCompetition
    {
        OdfMessageCompetition AddVersionNumber(ISession session, bodyType message, CompetitionSetting competitionSettings);
    }
}
