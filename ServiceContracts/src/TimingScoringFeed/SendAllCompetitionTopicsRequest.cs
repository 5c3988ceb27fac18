/*
 * Request naming a competition by integer id for sending all topics.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class SendAllCompetitionTopicsRequest : Request
    {
        public int CompetitionId { get; set; }
    }
}
