/*
 * Response adding one message string to what Response provides.
 */
namespace ServiceContracts.Lanrotro
{
    public class SaveResultsApiKeyResponse : Response
    {
        public string Message { get; set; }
    }
}
