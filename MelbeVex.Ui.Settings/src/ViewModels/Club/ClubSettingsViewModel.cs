/*
 * Shows a competition's club/nation display choice for PDFs as three flags and loads and saves it
 * through the club hub. While the view is navigated to, it listens for the competition-wide save
 * and cancel events: save sends the flags back and cancel reloads them. Both are ignored unless
 * edit mode is on. The server stores two booleans, PdfShowClub and PdfShowNation, and the load and
 * save methods translate between those two and the three flags.
 */
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.Club
{
    public class ClubSettingsViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IHubProxy _clubHub;
        private bool? _showClubAndNation;
        private bool? _showClubInsteadOfNation;
        private bool? _showNation;

        /// <summary>
        /// With ShowNation and ShowClubInsteadOfNation, this flag stands for one choice out of
        /// three. Every setter calls HandleEnableEditMode, so any assignment, including one made
        /// while loading, goes through it.
        /// </summary>
        public bool? ShowClubAndNation
        {
            get => _showClubAndNation;
            set
            {
                _showClubAndNation = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public bool? ShowClubInsteadOfNation
        {
            get => _showClubInsteadOfNation;
            set
            {
                _showClubInsteadOfNation = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public bool? ShowNation
        {
            get => _showNation;
            set
            {
                _showNation = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public ClubSettingsViewModel(IServiceFactory serviceFactory)
        {
            _clubHub = serviceFactory.GetClubHub();
        }

        /// <inheritdoc />
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <inheritdoc />
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Without these removals, a save or cancel published for another screen would still
            // reach this instance after it has been navigated away from.
            EventAggregator.GetEvent<CompetitionSavedEvent>().Unsubscribe(HandleSave);
            EventAggregator.GetEvent<CompetitionCancelledEvent>().Unsubscribe(HandleCancel);
        }

        /// <inheritdoc />
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<CompetitionSavedEvent>().Subscribe(HandleSave);
            EventAggregator.GetEvent<CompetitionCancelledEvent>().Subscribe(HandleCancel);

            // The competition comes from the navigation parameters. When it is null, the handlers
            // are still subscribed but no settings are loaded.
            var competition = (CompetitionDto)navigationContext.Parameters[NavigationParameterNames.CompetitionName];
            if (competition != null)
            {
                await LoadClubSettings(competition.Id);
            }
        }

        /// <summary>
        /// Cancelling discards edits by reading the stored settings again. Outside edit mode there
        /// is nothing to discard.
        /// </summary>
        private async void HandleCancel(int competitionId)
        {
            if (!IsEditMode)
                return;

            await LoadClubSettings(competitionId);
        }

        /// <summary>
        /// Sending only in edit mode means a competition-wide save does not write club settings the
        /// user never touched.
        /// </summary>
        private async void HandleSave(int competitionId)
        {
            if (!IsEditMode)
                return;

            await SaveClubSettings(competitionId);
        }

        private async Task LoadClubSettings(int competitionId)
        {
            var request = new GetClubSettingsRequest
            {
                CompetitionId = competitionId
            };

            var response = await _clubHub.Invoke<ClubSettingsResponse>("GetClubSettings", request);

            // The two server booleans map to at most one true flag. Nation only gives ShowNation,
            // both give ShowClubAndNation, and club only gives ShowClubInsteadOfNation. When both
            // are false, all three flags are false.
            ShowNation = !response.PdfShowClub && response.PdfShowNation;
            ShowClubAndNation = response.PdfShowNation && response.PdfShowClub;
            ShowClubInsteadOfNation = !response.PdfShowNation && response.PdfShowClub;

            // This must come after the three assignments above, because each of their setters
            // calls HandleEnableEditMode.
            HandleDisableEditMode();
        }

        private async Task SaveClubSettings(int competitionId)
        {
            // This is the reverse of the mapping in LoadClubSettings. Nation is shown for
            // ShowNation or ShowClubAndNation, and club for ShowClubInsteadOfNation or
            // ShowClubAndNation. If all flags are false or null, both values are false, so a load
            // followed by a save gives back the same pair.
            var request = new SetClubSettingsRequest
            {
                PdfShowNation = ShowClubAndNation == true || ShowNation == true,
                PdfShowClub = ShowClubAndNation == true || ShowClubInsteadOfNation == true,
                CompetitionId = competitionId
            };

            await _clubHub.Invoke<ClubSettingsResponse>("SaveClubSettings", request);
            HandleDisableEditMode();
        }
    }
}
