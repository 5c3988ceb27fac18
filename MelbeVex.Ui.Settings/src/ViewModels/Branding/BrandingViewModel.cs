using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using Microsoft.AspNetCore.SignalR.Client;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.Branding
{
    /// <summary>
    /// The icon is resolved once, from the resource key. If the key is not found, the bitmap is
    /// null.
    /// </summary>
    public class Brand : ViewModelBase
    {
        public string BrandName { get; set; }

        public string Resource { get; set; }
        public object BitmapSource { get; set; }

        public Brand(string name, string resource)
        {
            BrandName = name;
            Resource = resource;
            BitmapSource = Application.Current.TryFindResource(Resource);
        }
    }

    public class BrandViewModel : ViewModelBase
    {
        private readonly IHubProxy _competitionHub;
        private Brand _selectedBrand;

        public ObservableCollection<Brand> Brands { get; }

        public ICommand CommandSelectBrand { get; }

        public Brand SelectedBrand
        {
            get => _selectedBrand;
            set
            {
                _selectedBrand = value;
                RaisePropertyChanged();
            }
        }

        public BrandViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _competitionHub = serviceFactory.GetCompetitionOnlyHub();
            CommandSelectBrand = new DelegateCommand<string>(OnSelectBrand);
            Brands = new ObservableCollection<Brand>();

            // Brands are only loaded after the hub reports Connected. Before that the list is
            // empty. The report can come from a hub thread, and the list is bound to the view, so
            // the handler runs on the UI thread.
            eventAggregator.GetEvent<ConnectionStatusChangedEvent>().
                Subscribe(OnConnectionChanged, ThreadOption.UIThread);
        }

        private async void GetCurrentBackendState()
        {
            try
            {
                await _competitionHub.Invoke<SetInitBackendResponse>("InitBackend",
                                                                     new SetInitBackendRequest());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private async void LoadBrands()
        {
            Brands.Clear();
            Brands.Add(new Brand("DradeZa", "BrandDradeZa"));
            Brands.Add(new Brand("Omega", "BrandOmega"));
            Brands.Add(new Brand("Tissot", "BrandTissot"));

            // DradeZa is the default while the server call runs, and also when the call
            // fails.
            SelectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals("DradeZa"));

            try
            {
                var request = new BrandingSettingsRequest();
                var result = await _competitionHub.Invoke<BrandingSettingsResponse>("GetBrandingSettings", request);
                if (result != null)
                {
                    // The server field is named a path but holds the brand's display name, matched
                    // exactly. An unknown value falls back to DradeZa.
                    var selectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals(result.BrandingPath));
                    if (selectedBrand == null)
                        selectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals("DradeZa"));
                    SelectedBrand = selectedBrand;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void OnConnectionChanged(ConnectionFrontendStateDto connectionFrontendStateDto)
        {
            if (connectionFrontendStateDto.ConnectionState != HubConnectionState.Connected)
                return;

            // Both calls are async void. They run at the same time, and their failures are only
            // written to the console.
            LoadBrands();
            GetCurrentBackendState();
        }

        private void OnSelectBrand(string parameter)
        {
            // The command parameter is a lower-case key. Any other value, including null, selects
            // DradeZa.
            switch (parameter)
            {
                case "omega":
                    SelectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals("Omega"));
                    break;
                case "tissot":
                    SelectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals("Tissot"));
                    break;
                default:
                    SelectedBrand = Brands.FirstOrDefault(b => b.BrandName.Equals("DradeZa"));
                    break;
            }

            StoreBrand();
        }

        private async void StoreBrand()
        {
            if (SelectedBrand == null)
                return;

            var settings = new BrandingSettingsRequest
            {
                BrandingPath = SelectedBrand.BrandName
            };

            // Failures here are only written to the console.
            try
            {
                await _competitionHub.Invoke("SaveBrandingSettings", settings);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
