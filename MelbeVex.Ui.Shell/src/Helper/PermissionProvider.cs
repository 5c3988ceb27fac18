/*
 * Fetches the user mode, feature permissions and expiration date from the settings hub and exposes
 * them as properties. LoadPermissions is async void, so callers cannot await it; PermissionsLoaded
 * is raised only after all three values have been assigned.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Shell.Helper
{
    public class PermissionProvider : ViewModelBase, IPermissionProvider
    {
        private readonly IHubProxy _settingsHub;

        private IDictionary<PermissionForFeatureDto, bool> _permissions;
        public IDictionary<PermissionForFeatureDto, bool> Permissions
        {
            get { return _permissions; }
            set
            {
                _permissions = value;
                // Only Permissions raises a change notification; UserMode and ExpirationDate
                // change silently, so bindings to them see new values only when they are re-read.
                RaisePropertyChanged();
            }
        }

        public UserModeDto UserMode { get; set; }
        public DateTime? ExpirationDate { get; set; }

        public PermissionProvider(IServiceFactory factory)
        {
            _settingsHub = factory.GetSettingsHub();
        }

        public async void LoadPermissions()
        {
            var response = await _settingsHub.Invoke<UserModeResponse>("GetUserPermissions", new UserModeRequest());
            UserMode = response.UserMode;
            Permissions = response.Permissions;
            ExpirationDate = response.ExpirationDate;

            if (PermissionsLoaded != null)
            {
                PermissionsLoaded(this, EventArgs.Empty);
            }
        }

        public event EventHandler PermissionsLoaded;
    }
}
