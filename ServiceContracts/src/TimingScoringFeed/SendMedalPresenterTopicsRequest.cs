/*
 * Request naming a competition by integer id for medal presenter topics.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class SendMedalPresenterTopicsRequest : Request
    {
        public int CompetitionId { get; set; }
    }
}
