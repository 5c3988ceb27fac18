/*
 * Response reporting whether the publisher acts as master.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class GetPublisherModeResponse : Response
    {
        public bool IsMaster { get; set; }
    }
}
