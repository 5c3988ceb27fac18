namespace ServiceContracts.ExpertLegacy
{
    /// <summary>
    ///     Service contract specification for managing the communication with the expert legacy system
    /// </summary>
    public interface IExpertLegacy
    {
        /// <summary>
        /// Returns the stored settings for the expert connection.
        /// </summary>
        ExpertConnectionSettingsResponse GetExpertConnectionSettings(Request request);

        /// <summary>
        /// Saves the settings and returns them in the same response type as the getter.
        /// </summary>
        ExpertConnectionSettingsResponse SaveExpertConnectionSettings(SaveExpertConnectionSettingsRequest request);
    }
}
