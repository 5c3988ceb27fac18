/*
 * Save request reusing GetBackupStateResponse's single IsMain flag.
 */
namespace ServiceContracts.MainBackup
{
    public class SaveBackupStateRequest : GetBackupStateResponse
    {
    }
}
