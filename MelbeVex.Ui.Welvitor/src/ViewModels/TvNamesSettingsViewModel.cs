/*
 * Lets the user view and change one competition's Asian TV name swap flag through the broadcast
 * service hub. On navigation it reads the competition from the navigation parameters, fetches the
 * stored flag and leaves edit mode. Changing the flag enters edit mode and announces it on the
 * event aggregator. Saving is triggered from outside: while the view is shown it listens for
 * CompetitionSavedEvent, writes the current flag for the published competition id, then leaves
 * edit mode.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Welvitor;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Welvitor.ViewModels
{
    [POCOViewModel]
    public class TvNamesSettingsViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _settingsHub;

        /// <summary>
        /// Set on each navigation. It is null when the parameter is missing or is not a
        /// CompetitionDto, and then no settings are loaded.
        /// </summary>
        private CompetitionDto _competitionDto;
        private bool _isEditMode;
        private bool _swapAsianTvNames;

        public DelegateCommand EnableEditMode { get; }

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged("IsEditMode");
            }
        }

        public bool SwapAsianTvNames
        {
            get => _swapAsianTvNames;
            set
            {
                _swapAsianTvNames = value;
                RaisePropertyChanged("SwapAsianTvNames");
                // Every assignment enters edit mode, including the one that loads the stored
                // value.
                HandleEnableEditMode();
            }
        }

        #region Constructors

        public TvNamesSettingsViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _settingsHub = factory.GetOlympicBroadcastServiceHub();
            _eventAggregator = eventAggregator;
            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
        }

        public TvNamesSettingsViewModel()
        {
        }

        #endregion Constructors

        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedFrom(NavigationContext navigationContext) => _eventAggregator.GetEvent<CompetitionSavedEvent>().Unsubscribe(HandleGlobalActions);

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Subscribed before the null check, so the unsubscribe in OnNavigatedFrom has a
            // matching subscription even when no competition was passed.
            _eventAggregator.GetEvent<CompetitionSavedEvent>().Subscribe(HandleGlobalActions);
            _competitionDto = navigationContext.Parameters[NavigationParameterNames.CompetitionName] as CompetitionDto;
            if (_competitionDto == null)
                return;

            var request = new TvNamesSettingsRequest
            {
                CompetitionEventId = _competitionDto.Id
            };
            SwapAsianTvNames = (await _settingsHub.Invoke<TvNamesSettingsResponse>("GetTvNameSettings", request)).SwapAsianTvNames;
            // Needed because assigning SwapAsianTvNames above has just entered edit mode, and a
            // freshly loaded value is not an edit.
            HandleDisableEditMode();
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // Asks WPF to re-evaluate command CanExecute states on the UI thread. This step is
            // skipped when there is no current Application.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // While already editing, this guard stops the EnableEditMode event from being
            // published again on every further change.
            if (IsEditMode)
                return;

            IsEditMode = true;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        /// <summary>
        /// Async void adapter that lets the save run as an event handler taking the published
        /// competition id.
        /// </summary>
        private async void HandleGlobalActions(int competitionId) => await SaveTvNamesSettings(competitionId);

        /// <summary>
        /// Saves for the id carried by the event rather than _competitionDto, and returns to read
        /// mode once the hub call completes.
        /// </summary>
        private async Task SaveTvNamesSettings(int competitionId)
        {
            var request = new TvNamesSettingsRequest
            {
                CompetitionEventId = competitionId,
                SwapAsianTvNames = SwapAsianTvNames
            };
            await _settingsHub.Invoke<Response>("SaveTvNameSettings", request);
            HandleDisableEditMode();
        }
    }
}
