/*
 * Request sharing the response's single connection information property.
 */
namespace ServiceContracts.MainBackup
{
    public class SaveMainBackupSettingsRequest : SaveMainBackupSettingsResponse
    {
    }
}
