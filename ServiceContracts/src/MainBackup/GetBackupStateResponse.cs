/*
 * Returns the backup state as a single IsMain boolean.
 */
namespace ServiceContracts.MainBackup
{
    public class GetBackupStateResponse
    {
        public bool IsMain { get; set; }
    }
}
