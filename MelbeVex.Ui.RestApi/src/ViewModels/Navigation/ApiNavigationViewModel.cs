using System;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.SignalR;
using ServiceContracts.Lanrotro;

namespace MelbeVex.Ui.RestApi.ViewModels.Navigation
{
    /// <summary>
    /// Navigation ViewModel for the LANROTRO API client section
    /// </summary>
    public class ApiNavigationViewModel : NavigationViewModel
    {
        /// <summary>
        /// Supplies the hub used to fetch the stored API key each time this entry is chosen.
        /// </summary>
        private readonly IServiceFactory _serviceFactory;

        public ApiNavigationViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) 
            : base(eventAggregator)
        {
            _serviceFactory = serviceFactory;

            this.Name = "LANROTRO API";
            this.TopLevel = TopLevelMenu.Settings;
            this.Order = 100;
        }

        protected override void OnNavigate(object parameter)
        {
            // Preload API key from hub before navigating
            PreloadApiKeyAndNavigate();
        }

        /// <summary>
        /// Async void so the synchronous OnNavigate override can start it; exceptions thrown after
        /// the try block are not observed by any caller.
        /// </summary>
        private async void PreloadApiKeyAndNavigate()
        {
            string apiKey = null;

            try
            {
                var hub = _serviceFactory.GetLanrotroHub();
                // Any failure here, including a missing hub, leaves apiKey null and navigation
                // still proceeds.
                var keyResponse = await hub.Invoke<GetApiKeyResponse>("GetApiKey");
                if (keyResponse != null && keyResponse.Success && !string.IsNullOrEmpty(keyResponse.ApiKey))
                {
                    apiKey = keyResponse.ApiKey;
                }
            }
            catch (Exception)
            {
                // Continue with navigation even if we can't fetch the API key
            }

            // Navigate to RestApiView with the API key as a parameter
            var navParams = new NavigationParameters();
            // The ApiKey parameter is added only when a non-empty key came back, so the view must
            // handle its absence.
            if (!string.IsNullOrEmpty(apiKey))
            {
                navParams.Add("ApiKey", apiKey);
            }
            
            // Runs after the await, so navigation happens only once the hub call finishes or
            // fails.
            RegionManager.RequestNavigate("MainAreaRegion", "RestApiView", navParams);
        }
    }
}
