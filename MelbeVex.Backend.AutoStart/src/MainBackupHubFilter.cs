/*
 * Intercepts SignalR hub calls and, when this instance is the main node of a main/backup pair,
 * forwards each ordinary call to the backup through the main-backup connector before running it
 * locally. The mode flag is kept current by a MainBackupChanged event from the event aggregator
 * and starts as false. When the HotBackup feature is not purchased, every call passes straight
 * through and no connector is kept.
 */
using Castle.MicroKernel;
using MelbeVex.Infrastructure.Common.MainBackup;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using System.Linq;
using System.Threading.Tasks;

namespace MelbeVex.Backend.AutoStart
{
    public class MainBackupHubFilter : IHubFilter, IMainBackupPipeLineModule
    {
        /// <summary>
        /// Fixed at construction, so a feature purchased later only takes effect once a new
        /// instance is built.
        /// </summary>
        private readonly bool _isFeatureEnabled;
        private readonly IMainBackupConnector _mainBackupConnector;

        private bool _isMainMode;

        public MainBackupHubFilter(IMainBackupConnector mainBackupConnector, IPermissionManagement permissionManagement, IEventAggregator eventAggregator)
        {
            // Subscribed before the feature check, so the mode is still tracked when the feature
            // is off.
            eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);

            _isFeatureEnabled = permissionManagement.IsFeaturePurchased(PermissionForFeature.HotBackup);

            if (!_isFeatureEnabled)
            {
                return;
            }

            // Stays null when the feature is off, which is why the send below uses a
            // null-conditional call.
            _mainBackupConnector = mainBackupConnector;
        }

        public async ValueTask<object> InvokeMethodAsync(
            HubInvocationContext invocationContext,
            Func<HubInvocationContext, ValueTask<object>> next
        )
        {
            if (!_isFeatureEnabled)
            {
                return await next(invocationContext);
            }

            var methodName = invocationContext.HubMethodName;
            var hubName = invocationContext.Hub.GetType().Name;

            var arguments = invocationContext.HubMethodArguments;

            // Settings, database-management and cache-reset methods, plus every method of the two
            // named hubs, are never mirrored to the backup.
            var isConfigRelevantMethod = string.Equals(methodName, "SaveMainBackupSetting")
                                         || string.Equals(methodName, "SaveBackupState")
                                         || string.Equals(methodName, "SaveHovtpSettings")
                                         || string.Equals(methodName, "SaveOsisConnectionSettings")
                                         || string.Equals(methodName, "BackupDatabase")
                                         || string.Equals(methodName, "RestoreDatabase")
                                         || string.Equals(methodName, "DeleteDatabase")
                                         || string.Equals(methodName, "ChangeDatabase")
                                         || string.Equals(methodName, "CreateNewDatabaseFromCurrent")
                                         || string.Equals(methodName, "ResetCacheScores")
                                         || string.Equals(hubName, "ScoringInterfaceHub")
                                         || string.Equals(hubName, "BackupConfigurationHub");

            // Only in Main-Mode, not for configuration methods
            if (!isConfigRelevantMethod && _isMainMode)
            {
                // Only the first argument is forwarded, or null when the method has none; the
                // local call still runs afterwards.
                _mainBackupConnector?.SendBackupBackend(hubName, methodName, arguments.ToList().FirstOrDefault());
            }

            return await next(invocationContext);
        }

        private void OnMainBackupChanged(bool isMainMode)
        {
            _isMainMode = isMainMode;
        }
    }
}
