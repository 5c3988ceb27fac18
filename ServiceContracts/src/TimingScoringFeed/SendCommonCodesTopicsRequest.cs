/*
 * Request naming a competition by integer id for common codes topics.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class SendCommonCodesTopicsRequest : Request
    {
        public int CompetitionId { get; set; }
    }
}
