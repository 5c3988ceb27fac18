/*
 * Returns an IsMain flag that it declares itself, with no base type.
 */
namespace ServiceContracts.MainBackup
{
    public class SaveBackupStateResponse
    {
        public bool IsMain { get; set; }
    }
}
