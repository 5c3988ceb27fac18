/*
 * Forwards selected SignalR calls through the main-backup connector while this instance is in main
 * mode, but only if the MainBackup feature is purchased. The mode is tracked from the
 * MainBackupChanged event. Each incoming call is checked against a fixed set of method names and
 * two hub names. For a matching call, the hub name, method name and first argument go to the
 * connector, and the call then continues normally through the base pipeline.
 */
using MelbeVex.Infrastructure.Common.MainBackup;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Prism.Events;
using System.Linq;

namespace MelbeVex.Iis.AutoStart
{
    public class MainBackupPipeLineModule : HubPipelineModule, IMainBackupPipeLineModule
    {
        #region Fields

        private readonly bool _isFeatureEnabled;
        private readonly IMainBackupConnector _mainBackupConnector;
        private bool _isMainMode;

        #endregion

        #region Constructors

        public MainBackupPipeLineModule(IMainBackupConnector mainBackupConnector, IPermissionManagement permissionManagement, IEventAggregator eventAggregator)
        {
            // The subscription is made before the feature check, so the mode is tracked even when
            // the feature is off; the connector is stored only when the feature is on.
            eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);

            _isFeatureEnabled = permissionManagement.IsFeaturePurchased(PermissionForFeature.MainBackup);
            if (!_isFeatureEnabled)
            {
                return;
            }
            _mainBackupConnector = mainBackupConnector;
        }

        #endregion

        #region Methods

        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            if (!_isFeatureEnabled)
            {
                return base.OnBeforeIncoming(context);
            }

            var methodName = context.MethodDescriptor.Name;
            var hubName = context.MethodDescriptor.Hub.Name;
            var args = context.Args;

            // A call matches when its method is one of the listed names or it targets either
            // listed hub, and only while in main mode. Only the first argument is sent, or null
            // when the call has no arguments.
            if (!(string.Equals(methodName, "SaveMainBackupSetting") ||
            string.Equals(methodName, "SaveBackupState") ||
            string.Equals(methodName, "SaveHovtpSettings") ||
            string.Equals(methodName, "SaveOsisConnectionSettings") ||
            string.Equals(methodName, "BackupDatabase") ||
            string.Equals(methodName, "RestoreDatabase") ||
            string.Equals(methodName, "DeleteDatabase") ||
            string.Equals(methodName, "ChangeDatabase") ||
            string.Equals(methodName, "CreateNewDatabaseFromCurrent") ||
            string.Equals(methodName, "ResetCacheScores") ||
            string.Equals(hubName, "ScoringInterfaceHub")||
                string.Equals(hubName, "BackupConfigurationHub")) && _isMainMode)
            {
                _mainBackupConnector?.SendBackupBackend(hubName, methodName, args.FirstOrDefault());
            }
            return base.OnBeforeIncoming(context);
        }

        private void OnMainBackupChanged(bool isMainMode)
        {
            _isMainMode = isMainMode;
        }

        #endregion
    }
}
