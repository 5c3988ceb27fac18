/*
 * SignalR hub that reads and saves the main and backup OSIS connection settings through one
 * obtainer, setting its SettingName before each call. A static lock keeps each name switch
 * together with the call that follows it. Saving also publishes a settings-changed event for the
 * Osis connection type.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Osis;
using Prism.Events;

namespace MelbeVex.Osis
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class OsisHub : Hub, IOsisHub
    {
        public const string OSIS_BACKUP = "OsisServerBackup";
        public const string OSIS_MAIN = "OsisServer";

        public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Static so that every hub instance shares one lock, since SettingName is mutable and
        /// another call could otherwise change it between the assignment and the read or save.
        /// </summary>
        private static readonly object settingNameLock = new object();

        public OsisConnectionSettingsResponse GetOsisConnectionSettings(Request request)
        {
            OsisConnectionSettingsResponse response = new OsisConnectionSettingsResponse();

            lock (settingNameLock)
            {
                // Main must be fetched before the name switches to the backup entry.
                ConnectionSettingObtainer.SettingName = OSIS_MAIN;
                response.Main = ConnectionSettingObtainer.GetConnectionSettings();

                ConnectionSettingObtainer.SettingName = OSIS_BACKUP;
                response.Backup = ConnectionSettingObtainer.GetConnectionSettings();
            }

            return response;
        }

        public OsisConnectionSettingsResponse SaveOsisConnectionSettings(SaveOsisConnectionSettingsRequest request)
        {
            OsisConnectionSettingsResponse response = new OsisConnectionSettingsResponse();

            lock (settingNameLock)
            {
                ConnectionSettingObtainer.SettingName = OSIS_MAIN;
                response.Main = ConnectionSettingObtainer.SaveConnectionSettings(request.Main);

                ConnectionSettingObtainer.SettingName = OSIS_BACKUP;
                response.Backup = ConnectionSettingObtainer.SaveConnectionSettings(request.Backup);
            }

            // Published only after both saves return, so listeners see the updated main and backup
            // settings.
            EventAggregator.GetEvent<ConnectionSettingsChanged>().Publish(ConnectionType.Osis);

            return response;
        }
    }
}
