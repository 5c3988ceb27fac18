/*
 * Adds a REST API entry to the navigation menu once the permission provider reports that the
 * RestApi feature is granted. Initialize subscribes to PermissionsLoaded and then checks any
 * permissions already present, so the item can be added right away or later when the event fires.
 * The event handler removes itself before it runs and adds the item on the UI dispatcher.
 */
using System;
using System.Windows;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RestApi.Navigation;
using Prism.Ioc;
using Prism.Modularity;
using ServiceContracts.Permissions;

namespace MelbeVex.Ui.RestApi
{
    /// <summary>
    /// ModuleDependency makes Prism initialize SettingsModule before this module.
    /// </summary>
    [Module(ModuleName = "RestApiModule")]
    [ModuleDependency("SettingsModule")]
    public class RestApiModule : IModule
    {
        private readonly INavigationProvider _navigationProvider;
        private readonly IPermissionProvider _permissionProvider;
        private readonly IRestApiNavigationViewModelFactory _restApiNavigationViewModelFactory;

        /// <summary>
        /// All three services are supplied by the Prism container through this constructor.
        /// </summary>
        public RestApiModule(INavigationProvider navigationProvider, IRestApiNavigationViewModelFactory restApiNavigationViewModelFactory, IPermissionProvider permissionProvider)
        {
            _navigationProvider = navigationProvider;
            _restApiNavigationViewModelFactory = restApiNavigationViewModelFactory;
            _permissionProvider = permissionProvider;
        }

        /// <summary>
        /// The handler is attached before the check, so a load that finishes after Initialize still
        /// reaches it, while the check covers permissions that were loaded earlier.
        /// </summary>
        public void Initialize()
        {
            // Subscribe to PermissionsLoaded event to refresh menu items when permissions are loaded
            _permissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;

            // Initial check in case permissions are already loaded
            if (_permissionProvider.Permissions != null && _permissionProvider.Permissions.TryGetValue(PermissionForFeatureDto.RestApi, out var hasRestApiPermissions))
            {
                // A missing RestApi key (TryGetValue false) and a false value both leave the menu
                // unchanged.
                if (hasRestApiPermissions)
                {
                    _navigationProvider.AddMenuItem(_restApiNavigationViewModelFactory.CreateRestApiItem());
                }
            }
        }

        /// <summary>
        /// The handler removes itself first, so it runs only once for this subscription.
        /// </summary>
        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            // Unsubscribe to avoid multiple calls
            _permissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;
            
            // The comparison with true turns a null Permissions into false, and ContainsKey guards
            // the indexer against a missing key.
            if (_permissionProvider.Permissions?.ContainsKey(PermissionForFeatureDto.RestApi) == true && 
                _permissionProvider.Permissions[PermissionForFeatureDto.RestApi])
            {
                // Add the menu item in UI thread
                Application.Current?.Dispatcher?.Invoke(() =>
                {
                    // Invoke blocks the raising thread until the item is added, and nothing is
                    // added when Application.Current or its Dispatcher is null.
                    _navigationProvider.AddMenuItem(_restApiNavigationViewModelFactory.CreateRestApiItem());
                });
            }
        }
    }
}
