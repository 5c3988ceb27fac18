/*
 * Request carrying a single results API key string.
 */
namespace ServiceContracts.Lanrotro
{
    public class SaveResultsApiKeyRequest
    {
        public string ResultsApiKey { get; set; }
    }
}
