/*
 * Edits the folder that website output is written to, loading and saving it through the website
 * hub. It keeps its own edit-mode flag and announces changes to it on the EnableEditMode event.
 * Navigating in subscribes to GlobalActionsSettings and loads the folder. A global Save or Cancel
 * then saves or reloads it, but only while edit mode is on. Any assignment to WebsiteFolder,
 * including a folder picked in the dialog, turns edit mode on.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.SignalR;
using ServiceContracts.Website;

namespace MelbeVex.Ui.Website.ViewModels
{
    public class WebsiteSettingsViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _websiteHub;

        private bool _isEditMode;
        private string _websiteFolder;

        public DelegateCommand EnableEditMode { get; }
        public ICommand SelectFolderCommand { get; }

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged(nameof(IsEditMode));
            }
        }
        public string WebsiteFolder
        {
            get => _websiteFolder;
            set
            {
                _websiteFolder = value;
                RaisePropertyChanged(nameof(WebsiteFolder));
                // An assignment counts as an edit even when it comes from loading, which is why
                // every load ends with HandleDisableEditMode.
                HandleEnableEditMode();
            }
        }

        public WebsiteSettingsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _websiteHub = serviceFactory.GetWebsiteHub();
            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
            SelectFolderCommand = new DelegateCommand(ProcessFolderSelection);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Paired with the unsubscribe in OnNavigatedFrom so each global Save or Cancel is
            // handled once.
            _eventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);

            await LoadWebsiteSettings();
            HandleDisableEditMode();
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            // False is published on every call, even when edit mode was already off.
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // CanExecute of command-bound controls is queried again on the UI thread; this step is
            // skipped when no WPF Application exists.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // The event is published only on the transition into edit mode, so a run of edits
            // raises it once.
            if (IsEditMode) return;

            IsEditMode = true;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private void ProcessFolderSelection()
        {
            using (var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The dialog opens at the current folder when one is set, and cancelling leaves
                // both the folder and edit mode unchanged.
                if (!string.IsNullOrWhiteSpace(WebsiteFolder))
                    folderBrowserDialog.SelectedPath = WebsiteFolder;
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    WebsiteFolder = folderBrowserDialog.SelectedPath;
            }
        }

        private async void ActionCalled(ActionType action)
        {
            // Global actions are ignored when nothing has been edited here.
            if (!IsEditMode) return;

            switch (action)
            {
                case ActionType.Save:
                    await SaveWebsiteSettings();
                    break;
                case ActionType.Cancel:
                    // Cancel reloads from the hub, which overwrites the folder and ends edit mode.
                    await LoadWebsiteSettings();
                    break;
            }
        }

        private async Task LoadWebsiteSettings()
        {
            // No competition id is sent; a plain Request with no fields set is enough for this
            // call.
            var response = await _websiteHub.Invoke<WebsiteSettingsResponse>(nameof(WebsiteHubCommands.GetWebsiteSettings), new Request());

            WebsiteFolder = response.WebsiteFolder;
            HandleDisableEditMode();
        }

        private async Task SaveWebsiteSettings()
        {
            var request = new SaveWebsiteSettingsRequest
            {
                WebsiteFolder = WebsiteFolder
            };

            var response = await _websiteHub.Invoke<SaveWebsiteSettingsResponse>(nameof(WebsiteHubCommands.SaveWebsiteSettings), request);
            // When the hub reports that the remote folder is unreachable, the user sees its error
            // message with the returned folder on a second line. Edit mode ends either way.
            if (!response.IsRemoteFolderAccessible)
            {
                var message = response.ErrorMessage + "\n" + response.WebsiteFolder;
                MessageBox.ShowUserNotification("Website Target Folder Warning", message, null);
            }

            HandleDisableEditMode();
        }
    }
}
