/*
 * Request sharing the response's single IsMain flag.
 */
namespace ServiceContracts.MainBackup
{
    public class GetBackupStateRequest : GetBackupStateResponse
    {
    }
}
