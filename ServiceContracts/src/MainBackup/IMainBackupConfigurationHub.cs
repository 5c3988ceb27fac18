/*
 * Reads and saves two things for main/backup operation, the backup state and the main-backup
 * setting, each through a Get and a Save call.
 */
namespace ServiceContracts.MainBackup
{
    public interface IMainBackupConfigurationHub
    {
        #region Public Methods

        GetBackupStateResponse GetBackupState(GetBackupStateRequest request);

        GetMainBackupSettingResponse GetMainBackupSetting(GetMainBackupSettingRequest request);

        SaveBackupStateResponse SaveBackupState(SaveBackupStateRequest request);

        SaveMainBackupSettingsResponse SaveMainBackupSetting(SaveMainBackupSettingsRequest request);

        #endregion
    }
}
