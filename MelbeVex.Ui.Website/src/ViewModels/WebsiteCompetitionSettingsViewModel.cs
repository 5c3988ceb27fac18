/*
 * Shows and saves one competition's BIOS-link flag for the website through the website hub.
 * Navigating to the view subscribes to CompetitionSavedEvent and loads the settings of the
 * CompetitionDto passed as a navigation parameter; navigating away unsubscribes. Changing the flag
 * enters edit mode, and a later competition save writes the flag back only while edit mode is on.
 * Both load and save end edit mode once the hub replies.
 */
using System.Threading.Tasks;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.SignalR;
using ServiceContracts.Website;

namespace MelbeVex.Ui.Website.ViewModels
{
    /// <summary>
    /// Because it is marked as a POCO view model, the installer registers it with
    /// PocoViewModelActivator under its default interfaces, not as a plain transient class named
    /// after itself.
    /// </summary>
    [POCOViewModel]
    public class WebsiteCompetitionSettingsViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _websiteHub;

        private bool _isBiosLinkActive;
        public bool IsBiosLinkActive
        {
            get => _isBiosLinkActive;
            set
            {
                _isBiosLinkActive = value;
                RaisePropertyChanged(nameof(IsBiosLinkActive));
                // Any assignment switches to edit mode, including one made by loading, so every
                // loader has to call HandleDisableEditMode afterwards.
                HandleEnableEditMode();
            }
        }

        public WebsiteCompetitionSettingsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _websiteHub = serviceFactory.GetWebsiteHub();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<CompetitionSavedEvent>().Unsubscribe(HandleGlobalActions);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<CompetitionSavedEvent>().Subscribe(HandleGlobalActions);

            // Nothing loads when the parameter is missing or is not a CompetitionDto, so the
            // previous values stay in place.
            if (navigationContext.Parameters[NavigationParameterNames.CompetitionName] is CompetitionDto competition) await LoadWebsiteCompetitionSettings(competition.Id);
        }

        private async void HandleGlobalActions(int competitionId)
        {
            // If nothing was changed here, a competition save sends nothing to the hub.
            if (!IsEditMode) return;
            await SaveWebsiteCompetitionSettings(competitionId);
        }

        private async Task LoadWebsiteCompetitionSettings(int competitionId)
        {
            if (competitionId <= 0) return;

            var request = new GetWebsiteCompetitionSettingsRequest
            {
                CompetitionId = competitionId
            };

            var response = await _websiteHub.Invoke<WebsiteCompetitionSettingsResponse>(nameof(WebsiteHubCommands.GetWebsiteCompetitionSettings), request);
            // Setting the flag re-enters edit mode, so the disable must come after it, or freshly
            // loaded settings would appear as an unsaved edit.
            IsBiosLinkActive = response.BiosLinkActivator;
            HandleDisableEditMode();
        }

        private async Task SaveWebsiteCompetitionSettings(int competitionId)
        {
            if (competitionId <= 0) return;

            var request = new SaveWebsiteCompetitionSettingsRequest
            {
                CompetitionId = competitionId,
                BiosLinkActivator = IsBiosLinkActive
            };

            await _websiteHub.Invoke<Response>(nameof(WebsiteHubCommands.SaveWebsiteCompetitionSettings), request);
            HandleDisableEditMode();
        }
    }
}
