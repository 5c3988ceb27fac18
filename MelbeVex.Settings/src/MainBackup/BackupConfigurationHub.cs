/*
 * Serves a SignalR hub, limited to clients marked FullAccess, that reads and writes two things:
 * whether this instance is the main one, kept in the IsMain app setting, and the connection
 * settings stored under the Backup name. Each save stores the new value first and then publishes a
 * Prism event, so listeners hear of the change only after it is written. The three collaborators
 * are assigned through properties and must be set before any hub method runs.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.MainBackup;
using Prism.Events;

namespace MelbeVex.Settings.MainBackup
{

    [AuthorizeClients(Clients = "FullAccess")]
    public class BackupConfigurationHub : Hub, IMainBackupConfigurationHub
    {
        #region Constants

        private const string BACKUP_NAME = "Backup";
        private const string SETTING_NAME = "IsMain";

        #endregion
        public GetBackupStateResponse GetBackupState(GetBackupStateRequest request)
        {
            // Reads IsMain from app settings as a bool; the request carries nothing this method
            // uses.
            bool isMain = ConfigurationHelper.GetAppSettings<bool>(SETTING_NAME);
            return new GetBackupStateResponse {IsMain = isMain};
        }

        public GetMainBackupSettingResponse GetMainBackupSetting(
            GetMainBackupSettingRequest request)
        {
            var response = new GetMainBackupSettingResponse();
            // SettingName is set on the shared obtainer before every read or write, so the call
            // uses the Backup entry whatever name another caller left there.
            ConnectionSettingObtainer.SettingName = BACKUP_NAME;
            response.ConnectionInformation = ConnectionSettingObtainer.GetConnectionSettings();
            return response;
        }

        public SaveBackupStateResponse SaveBackupState(
            SaveBackupStateRequest request)
        {
            ConfigurationHelper.ChangeAppSettings(SETTING_NAME,request.IsMain.ToString());
            ConfigurationHelper.Save();
            // Listeners receive the new flag only after ChangeAppSettings and Save have run.
            EventAggregator.GetEvent<MainBackupChanged>().Publish(request.IsMain);
            return new SaveBackupStateResponse {IsMain = request.IsMain};
        }


        public SaveMainBackupSettingsResponse SaveMainBackupSetting(
            SaveMainBackupSettingsRequest request)
        {
            ConnectionSettingObtainer.SettingName = BACKUP_NAME;
            ConnectionSettingObtainer.SaveConnectionSettings(request.ConnectionInformation);
            // The event carries ConnectionType.Backup so listeners can tell which connection
            // changed.
            EventAggregator.GetEvent<ConnectionSettingsChanged>().Publish(ConnectionType.Backup);
            return new SaveMainBackupSettingsResponse();
        }

        public IConfigurationHelper ConfigurationHelper {get; set;}
        public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }
        public IEventAggregator EventAggregator { get; set; }
    }
}
