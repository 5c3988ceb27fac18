/*
 * Request with no fields of its own beyond the base request.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class PublisherEnvironmentRequest : Request
    {
    }
}
