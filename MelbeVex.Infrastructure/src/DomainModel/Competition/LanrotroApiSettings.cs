namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    /// <summary>
    /// Class holding settings for LANROTRO API communication.
    /// </summary>
    public class LanrotroApiSettings
    {
        public virtual int Id { get; set; }

        /// <summary>
        /// Received private API Key
        /// </summary>
        public virtual string ApiKey { get; set; } = string.Empty;

        /// <summary>
        /// Received private API Key for the results upload
        /// </summary>
        public virtual string ResultsApiKey { get; set; }
    }
}
