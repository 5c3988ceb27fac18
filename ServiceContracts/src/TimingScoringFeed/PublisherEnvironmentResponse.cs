/*
 * Response returning environment, event code and venue code as plain strings.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class PublisherEnvironmentResponse: Response
    {
        public string Environment { get; set; }
        public string EventCode { get; set; }
        public string VenueCode { get; set; }
    }
}
