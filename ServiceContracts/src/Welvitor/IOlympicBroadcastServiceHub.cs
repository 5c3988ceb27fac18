/*
 * Broadcast-service hub: reads and saves Welvitor connection settings, starts the initial Welvitor
 * message, and reads or saves TV name settings.
 */
namespace ServiceContracts.Welvitor
{
    public interface IOlympicBroadcastServiceHub
    {
        WelvitorConnectionResponse GetWelvitorConnectionSettings(Request request);

        WelvitorConnectionResponse SaveWelvitorConnectionSettings(WelvitorConnectionRequest request);

        WelvitorInitialResponse StartInitialWelvitorMessage(WelvitorInitialRequest request);

        /// <summary>
        /// Get and save both take TvNamesSettingsRequest.
        /// </summary>
        TvNamesSettingsResponse GetTvNameSettings(TvNamesSettingsRequest request);

        TvNamesSettingsResponse SaveTvNameSettings(TvNamesSettingsRequest request);
    }
}
