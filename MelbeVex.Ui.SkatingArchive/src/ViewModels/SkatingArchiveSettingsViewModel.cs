/*
 * Backs the skating archive settings page: the server address comes from the skating archive hub
 * and the download folder from local settings. Changing either property enters edit mode and
 * publishes that change. While the page is navigated to, the global save action writes both values
 * back, and any other global action reloads them. Loading assigns the properties too, so each load
 * ends by leaving edit mode again.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.SkatingArchive.Helper;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.SignalR;
using ServiceContracts.SkatingArchive;

namespace MelbeVex.Ui.SkatingArchive.ViewModels
{
    public class SkatingArchiveSettingsViewModel : ViewModelBase, INavigationAware
    {
        private readonly IHubProxy _skatingArchiveHub;
        private string _downloadFolder;
        private bool _isEditMode;
        private string _skatingArchiveAddress;

        public string DownloadFolder
        {
            get => _downloadFolder;

            set
            {
                _downloadFolder = value;
                RaisePropertyChanged();
                // Any assignment, including the one made while loading, switches the page to edit
                // mode.
                HandleEnableEditMode();
            }
        }

        public DelegateCommand EnableEditMode { get; }

        public IEventAggregator EventAggregator { get; set; }
        public ISkatingArchiveSettings SkatingArchiveSettings { get; set; }

        /// <summary>
        /// Resolved through the view model's service lookup on every access; it is virtual so a
        /// subclass can supply another dialog service.
        /// </summary>
        protected virtual IFolderBrowserDialogService FolderBrowserDialogService =>
            GetService<IFolderBrowserDialogService>();

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged();
            }
        }

        public ICommand SelectFolderCommand { get; }

        public string SkatingArchiveAddress
        {
            get => _skatingArchiveAddress;

            set
            {
                _skatingArchiveAddress = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        // ReSharper disable once SuggestBaseTypeForParameter
        public SkatingArchiveSettingsViewModel(IServiceFactory serviceFactory)
        {
            _skatingArchiveHub = serviceFactory.GetSkatingArchiveHub();

            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
            SelectFolderCommand = new DelegateCommand(ProcessFolderSelection);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the subscription in OnNavigatedTo, so global actions are ignored while
            // the page is not shown.
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);
            await LoadSkatingArchiveSettings();
            HandleDisableEditMode();
        }

        public void ProcessFolderSelection()
        {
            // The dialog opens at the current folder; on cancel the same value is reassigned,
            // which still runs the setter and enters edit mode.
            FolderBrowserDialogService.StartPath = DownloadFolder;

            DownloadFolder = FolderBrowserDialogService.ShowDialog()
                ? FolderBrowserDialogService.ResultPath
                : DownloadFolder;
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);

            // Refreshes the commands' can-execute states on the UI thread; this is skipped when no
            // WPF application exists.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // The guard keeps repeated edits from publishing the event again.
            if (IsEditMode)
            {
                return;
            }

            IsEditMode = true;

            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private async void ActionCalled(ActionType obj)
        {
            // Actions that arrive outside edit mode are ignored; Save stores the values, and any
            // other action type reloads them and drops the edits.
            if (!IsEditMode)
            {
                return;
            }

            if (obj == ActionType.Save)
            {
                await SaveSkatingArchiveSettings();
            }
            else
            {
                await LoadSkatingArchiveSettings();
            }
        }

        private async Task LoadSkatingArchiveSettings()
        {
            var skatingArchiveAddress = await _skatingArchiveHub.Invoke<SkatingArchiveAddressResponse>("GetSkatingArchiveAddress", new Request());
            SkatingArchiveAddress = skatingArchiveAddress.SkatingArchiveAddress;

            var skatingArchiveClientSettings = SkatingArchiveSettings.ReadSkatingArchiveClientSettings();
            DownloadFolder = skatingArchiveClientSettings.SkatingArchiveClientDownloadPath;

            // Needed because the two assignments above put the page into edit mode.
            HandleDisableEditMode();
        }

        private async Task SaveSkatingArchiveSettings()
        {
            // The address is stored on the server through the hub and the folder is stored
            // locally; the hub reply is not read, and if the call throws, the folder is not
            // written.
            var request = new SaveSkatingArchiveAddressRequest()
            {
                SaveSkatingArchiveAddress = SkatingArchiveAddress
            };

            await _skatingArchiveHub.Invoke<SkatingArchiveAddressResponse>("SaveSkatingArchiveAddress", request);

            SkatingArchiveSettings.WriteSkatingArchiveClientSettings(new SkatingArchiveClientOutput() { SkatingArchiveClientDownloadPath = DownloadFolder });

            HandleDisableEditMode();
        }
    }
}
