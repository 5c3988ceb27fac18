namespace ServiceContracts.ScoringInterface
{
    /// <summary>
    /// Scoring interface hub
    /// </summary>
    public interface IScoringInterfaceHub
    {
        /// <summary>
        /// Method used to retrieve the response request to update skater to Japan
        /// </summary>
        /// <param name="request">request object type Request</param>
        /// <returns>Returns Response</returns>
        Response UpdateSkater(Request request);
    }
}
