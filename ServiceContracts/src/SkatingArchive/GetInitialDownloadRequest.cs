/*
 * Request carrying a competition code on top of the base request.
 */
namespace ServiceContracts.SkatingArchive
{
    public class GetInitialDownloadRequest : Request
    {
        public string CompetitionCode { get; set; }
    }
}
