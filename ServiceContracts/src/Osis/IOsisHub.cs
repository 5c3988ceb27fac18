/*
 * Reads and saves OSIS connection settings, and both calls return the same response type.
 */
namespace ServiceContracts.Osis
{
    public interface IOsisHub
    {
        OsisConnectionSettingsResponse GetOsisConnectionSettings(Request request);

        OsisConnectionSettingsResponse SaveOsisConnectionSettings(SaveOsisConnectionSettingsRequest request);
    }
}
