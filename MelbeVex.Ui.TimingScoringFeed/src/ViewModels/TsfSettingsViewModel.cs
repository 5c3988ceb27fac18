/*
 * Shows the timing scoring feed settings, loaded from the feed hub when the view is navigated to:
 * environment, event code, venue code, and whether this publisher is master or backup. Changing
 * any of these fields switches into edit mode and announces it through an EnableEditMode event. A
 * global Save or Cancel action while editing switches back out of edit mode. Separate commands
 * call the hub's ReInit and Clean methods. The subscription to global actions lasts only between
 * navigating to and away from the view.
 */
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
using ServiceContracts.TimingScoringFeed;

namespace MelbeVex.Ui.TimingScoringFeed.ViewModels
{
    public class TsfSettingsViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IHubProxy _tsfHub;

        private bool _isEditMode;

        private string _tsfEnvironment;

        private string _tsfEventCode;

        private string _tsfPublisherMode;

        private string _tsfVenueCode;

        public ICommand CleanCommand { get; }

        public DelegateCommand EnableEditMode { get; }

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ReInitCommand { get; }

        /// <summary>
        /// Like the other three settings properties, any assignment enters edit mode, including one
        /// made while loading, so LoadTsfSettings calls HandleDisableEditMode afterwards to undo
        /// it.
        /// </summary>
        public string TsfEnvironment
        {
            get => _tsfEnvironment;
            set
            {
                _tsfEnvironment = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string TsfEventCode
        {
            get => _tsfEventCode;
            set
            {
                _tsfEventCode = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string TsfPublisherMode
        {
            get => _tsfPublisherMode;
            set
            {
                _tsfPublisherMode = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string TsfVenueCode
        {
            get => _tsfVenueCode;
            set
            {
                _tsfVenueCode = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public TsfSettingsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _tsfHub = serviceFactory.GetTimingScoringFeedHub();

            // This command enters edit mode without any field changing.
            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
            ReInitCommand = new DelegateCommand(ReInit);
            CleanCommand = new DelegateCommand(Clean);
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
            // OnNavigatedFrom removes this subscription, so global Save and Cancel actions reach
            // this view model only while its view is navigated to.
            _eventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);

            await LoadTsfSettings();
            HandleDisableEditMode();
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;

            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // Makes WPF re-query every command's CanExecute on the UI thread, and is skipped when
            // Application.Current is null.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        /// <summary>
        /// Returns early when already editing, so a burst of field changes publishes EnableEditMode
        /// at most once; setting all four fields during a load publishes true only on the first
        /// setter.
        /// </summary>
        protected virtual void HandleEnableEditMode()
        {
            if (IsEditMode)
                return;

            IsEditMode = true;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private void ActionCalled(ActionType action)
        {
            // Actions are ignored outside edit mode, and both Save and Cancel only leave edit mode
            // here, with no settings written or reverted by this view model.
            if (!IsEditMode)
                return;

            switch (action)
            {
                case ActionType.Cancel:
                    HandleDisableEditMode();
                    break;
                case ActionType.Save:
                    HandleDisableEditMode();
                    break;
            }
        }

        private async void Clean()
        {
            await _tsfHub.Invoke(nameof(Clean), new Request());
        }

        private async Task LoadTsfSettings()
        {
            // Each hub call is awaited in turn, so the publisher mode is requested only after the
            // environment response has been applied.
            var response =
                await _tsfHub.Invoke<PublisherEnvironmentResponse>("GetTimingScoringFeedEnvironment",
                    new Request());
            TsfEnvironment = response.Environment;
            TsfEventCode = response.EventCode;
            TsfVenueCode = response.VenueCode;

            var publisherModeResponse =
                await _tsfHub.Invoke<GetPublisherModeResponse>("GetPublisherMode", new Request());
            // The IsMaster flag is shown as the text Master or Backup.
            TsfPublisherMode = publisherModeResponse.IsMaster ? "Master" : "Backup";

            HandleDisableEditMode();
        }

        private async void ReInit()
        {
            await _tsfHub.Invoke(nameof(ReInit), new Request());
        }
    }
}
