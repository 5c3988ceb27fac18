/*
 * Keeps an observable nation list filled from the settings hub: the constructor starts
 * LoadNations, which clears the list, adds a blank NationDto first and then appends each nation
 * returned by the GetNations call.
 */
using System;
using System.Collections.ObjectModel;
using ServiceContracts;
using ServiceContracts.SignalR;
using ServiceContracts.Settings;
using Application = System.Windows.Application;

namespace MelbeVex.Ui.Infrastructure
{
    public class NationProvider: INationProvider
    {
        private readonly IHubProxy _settingsHub;


        public NationProvider(IServiceFactory factory)
        {
            _settingsHub = factory.GetSettingsHub();

            Nations = new ObservableCollection<NationDto>();

            // LoadNations is async void, so the constructor returns before the server answers and
            // the list fills in later.
            LoadNations();
        }

        public IServiceFactory Factory { get; set; }

        public ObservableCollection<NationDto> Nations { get; }

        public async void LoadNations()
        {
            Nations.Clear();

            Nations.Add(new NationDto());

            try
            {
                var response =
                    await
                        _settingsHub.Invoke<GetNationsResponse>("GetNations", new GetNationsRequest());
                foreach (var nation in response.Nations)
                {
                    AddItem(nation);
                }
            }
            catch (Exception)
            {
                // When the nations cannot be loaded, only the empty nation remains in the list.
            }
            
        }

        private void AddItem(NationDto nation)
        {
            // Each add is marshalled onto the application's UI thread, whichever thread resumed
            // after the await.
            Application.Current.Dispatcher.Invoke(() => Nations.Add(nation));
        }

    }
}
