using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.ExpertLegacy;

namespace MelbeVex.ExpertLegacy;

[AuthorizeClients(Clients = "FullAccess")]
public class ExpertLegacyHub : Hub, IExpertLegacy
{
    public const string EXPERT_BACKUP = "ExpertServerBackup";
    public const string EXPERT_MAIN = "ExpertServer";

    public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }

    public IEventAggregator EventAggregator { get; set; }

    private static readonly object settingNameLock = new object();

    public ExpertConnectionSettingsResponse GetExpertConnectionSettings(Request request)
    {
        var response = new ExpertConnectionSettingsResponse();
        // The obtainer is switched by name before each call, so the order of the set and get pairs
        // matters; the lock keeps concurrent calls from switching it in between.
        lock (settingNameLock)
        {
            ConnectionSettingObtainer.SettingName = EXPERT_MAIN;
            response.Main = ConnectionSettingObtainer.GetConnectionSettings();
            ConnectionSettingObtainer.SettingName = EXPERT_BACKUP;
            response.Backup = ConnectionSettingObtainer.GetConnectionSettings();
        }
        return response;
    }

    public ExpertConnectionSettingsResponse SaveExpertConnectionSettings(SaveExpertConnectionSettingsRequest request)
    {
        var response = new ExpertConnectionSettingsResponse();
        lock (settingNameLock)
        {
            ConnectionSettingObtainer.SettingName = EXPERT_MAIN;
            response.Main = ConnectionSettingObtainer.SaveConnectionSettings(request.Main);
            ConnectionSettingObtainer.SettingName = EXPERT_BACKUP;
            response.Backup = ConnectionSettingObtainer.SaveConnectionSettings(request.Backup);
        }
        // Listeners are notified only after both settings are saved, with the Expert connection
        // type.
        EventAggregator.GetEvent<ConnectionSettingsChanged>().Publish(ConnectionType.Expert);
        return response;
    }
}
