/*
 * Holds a single CompetitionSetting so transport calculations can receive competition settings as
 * one parameter object.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace MelbeVex.TimingScoringFeed.Transport
{
    /// <summary>
    /// Calculation parameter for transport
    /// </summary>
    public class ParticipantParameter
    {
        
        public CompetitionSetting CompetitionSetting { get; set; }
    }
}
