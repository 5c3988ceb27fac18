/*
 * Edits the scoreboard length settings of the first competition under the current competition
 * settings, holding the values as inherited LoadScbSettingsResponse properties. Navigating to the
 * view subscribes to the global Save and Cancel actions and loads the settings; navigating away
 * unsubscribes. Loading maps the server response onto this object with dirty notification
 * suppressed, while any later property change switches edit mode on through the EnableEditMode
 * event. Saving maps this object to a save request, and a separate command asks the scoreboard to
 * refresh names for the loaded competition.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Scoreboard.ViewModels
{
    [POCOViewModel]
    public class ScoreboardSettingsViewModel : LoadScbSettingsResponse, INavigationAware
    {
        private readonly IHubProxy _competitionHub;

        private readonly IEventAggregator _eventAggregator;

        private readonly IHubProxy _scoreboardControlHub;

        private readonly IHubProxy _settingsHub;

        private CompetitionDto _competitionDto;

        /// <summary>
        /// True only while LoadSettings maps server values onto this object, so those property
        /// changes do not count as user edits.
        /// </summary>
        private bool _suppressDirtyNotification;

        public IPermissionProvider PermissionProvider { get; set; }

        public IDelegateCommand SendNamesUpdateCommand { get; set; }

        public ScoreboardSettingsViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _settingsHub = factory.GetScoreBoardSettingsHub();
            _competitionHub = factory.GetCompetitionOnlyHub();
            _eventAggregator = eventAggregator;
            // Only when this instance implements INotifyPropertyChanged are property changes wired
            // to the handler that switches edit mode on.
            if (this is INotifyPropertyChanged notifyPropertyChanged)
            {
                notifyPropertyChanged.PropertyChanged += RaisePropertyChanged;
            }
            _scoreboardControlHub = factory.GetScoreBoardControlHub();

            SendNamesUpdateCommand = new DelegateCommand(OnSendToScoreboardHandler);
        }

        public ScoreboardSettingsViewModel()
        {
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Unsubscribing keeps a view that is no longer shown from handling Save and Cancel.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(HandleGlobalActions);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(HandleGlobalActions);
            // Edit mode is switched off once loading finishes, whether or not it succeeded, and
            // the continuation runs on the UI synchronization context.
            await LoadSettings().ContinueWith(t => { SetEditMode(false); }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void HandleGlobalActions(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Save:
                    // Edit mode is cleared once the save task succeeds. If it fails, the user is
                    // shown the error and edit mode stays on.
                    await SaveScoreboardSettings().ContinueWith(t => { if (t.Status == TaskStatus.RanToCompletion) SetEditMode(false); else MessageBox.Show(t.Exception?.GetBaseException().Message ?? "The settings could not be saved."); }, TaskScheduler.FromCurrentSynchronizationContext());
                    break;
                // Cancel reloads the stored settings from the server, which throws away local edits.
                case ActionType.Cancel:
                    await LoadSettings().ContinueWith(t => { SetEditMode(false); }, TaskScheduler.FromCurrentSynchronizationContext());
                    break;
            }
        }

        private async Task LoadSettings()
        {
            // Takes the settings entry marked current; with none, nothing more is loaded and the
            // properties keep their values.
            var settings = (await _competitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request())).Settings.FirstOrDefault(s => s.IsCurrent);
            if (settings != null)
            {
                var response = await _competitionHub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = settings.SettingsId.Id });
                // Only the first competition in the list is used; an empty list leaves
                // _competitionDto null, which also stops the names update.
                _competitionDto = response.Competitions.FirstOrDefault();
                if (_competitionDto != null)
                {
                    var request = new LoadScbSettingsRequest { CompetitionId = _competitionDto.Id };
                    LoadScbSettingsResponse scbSettings = await _settingsHub.Invoke<LoadScbSettingsResponse>("GetScoreboardLengthSettings", request);
                    _suppressDirtyNotification = true;
                    // Writes the response values into this instance's inherited properties instead
                    // of creating a new object.
                    Mapper.Map(scbSettings, this);
                    _suppressDirtyNotification = false;
                }
            }
        }

        /// <summary>
        /// Any property change outside a load, including those from UI bindings, switches edit mode
        /// on.
        /// </summary>
        private void RaisePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (_suppressDirtyNotification) return;
            SetEditMode(true);
        }

        private async void OnSendToScoreboardHandler()
        {
            if (_competitionDto == null)
            {
                return;
            }
            var request = new UpdateScoreboardNamesRequest { CompetitionId = _competitionDto.Id };
            await _scoreboardControlHub.Invoke<Response>("UpdateScoreboardNames", request);
        }

        private async Task SaveScoreboardSettings()
        {
            // The save request is built from the current property values of this instance,
            // including unsaved edits.
            var settings = Mapper.Map<SaveScbSettingsRequest>(this);
            await _settingsHub.Invoke<Response>("SaveScoreboardLengthSettings", settings);
        }

        private void SetEditMode(bool mode)
        {
            _eventAggregator.GetEvent<EnableEditMode>().Publish(mode);
            // Requerying on the dispatcher updates the enabled state of commands; with no current
            // application this step is skipped.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }
    }
}
