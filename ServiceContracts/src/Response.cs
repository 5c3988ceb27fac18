namespace ServiceContracts
{
    /// <summary>
    /// Base of every hub response. A hub that turns a failure into an answer sets HasErrors and
    /// ErrorMessage; a failure it throws reaches the caller as a HubException instead.
    /// </summary>
    public class Response : IResponseInfo
    {
        public bool HasErrors { get; set; }
        public string ErrorMessage { get; set; }
    }
}
