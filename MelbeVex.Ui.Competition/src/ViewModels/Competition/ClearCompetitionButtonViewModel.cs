/*
 * Drives a button that clears all results of the competition selected in the tree. Selection
 * events decide whether the button is visible and which competition it targets. The clear command
 * is enabled only while a competition is selected. After the user confirms, a dialog supplies a
 * password, which is checked against the current user mode before the results-clearer hub deletes
 * the results. A tree-update event then names the same competition.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties;

    public class ClearCompetitionButtonViewModel : ViewModelBase
    {
        private readonly IHubProxy _clearerHub;
        private readonly IHubProxy _competitionOnlyHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _settingHub;
        /// <summary>
        /// Password expected in administrator mode, compared exactly against what the user typed.
        /// </summary>
        private const string CLEAR_COMPETITION_RESULT_CONFIRMATION = "MelbeVex";
        private CompetitionDto _competition;
        /// <summary>
        /// 0 means nothing is selected; ClearCommand's can-execute test relies on this.
        /// </summary>
        private int _id;

        private bool _isVisible;

        public AutoCanExecuteCommand ClearCommand { get; set; }

        public IDialogService DialogService => GetService<IDialogService>();

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reset to empty before each confirmation dialog, which receives this view model, and read
        /// again once the dialog closes.
        /// </summary>
        public string Password { get; set; }

        public ClearCompetitionButtonViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeChanged);

            ClearCommand = new AutoCanExecuteCommand(DeleteCompetitionResults, () => _id != 0);

            _clearerHub = factory.GetResultClearerHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();
            _settingHub = factory.GetSettingsHub();
        }

        private void CompetitionTreeChanged(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            // Any other selection type clears the target and hides the button, which also disables
            // ClearCommand through the _id test.
            if (selectedCompetitionTreeItemChangedArgs.SelectedType == TreeViewSelectionTypes.Competition)
            {
                IsVisible = true;
                _competition = selectedCompetitionTreeItemChangedArgs.SelectedCompetition;
                _id = selectedCompetitionTreeItemChangedArgs.SelectedCompetition.Id;
            }
            else
            {
                _competition = null;
                _id = 0;
                IsVisible = false;
            }
        }

        private async void DeleteCompetitionResults()
        {
            Password = string.Empty;
            // Passes this view model to the dialog, so the password entered there is in Password
            // when OK is returned; any other result aborts.
            if (DialogService.ShowDialog(MessageButton.OKCancel, Properties.Properties.DeleteCompetitorResults, this) !=
                MessageResult.OK)
            {
                return;
            }

            // Snapshots the target before the awaits, so a tree selection change while the hub
            // calls run does not change which id is deleted or which competition is republished.
            var competition = _competition;
            var id = _id;
            var detail = await GetCompetitionDetailsDto();
            var userMode = await _settingHub.Invoke<UserModeResponse>("GetUserPermissions", new UserModeRequest());
            // In competition mode the password must equal the competition's own code; in
            // administrator mode it must equal the fixed constant. Any other mode or mismatch
            // falls through to the exception.
            if ((userMode.UserMode == UserModeDto.CompetitionMode && detail.CompetitionCode.Equals(Password))
                || (userMode.UserMode == UserModeDto.AdministratorMode &&
                    CLEAR_COMPETITION_RESULT_CONFIRMATION.Equals(Password)))
            {
                await _clearerHub.Invoke<Response>("DeleteResults", new DeleteResultsRequest { CompetitionId = id });
                // Republishes the competition as the selected tree item so the tree can refresh
                // after the deletion.
                _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedCompetition = competition,
                    SelectedType = TreeViewSelectionTypes.Competition
                });
            }
            else
            {
                throw new Exception(Properties.Properties.DeleteCompetitorResultsError);
            }
        }

        /// <summary>
        /// Looks up the competition details by the id of the currently held competition and returns
        /// only the Competition part of the response.
        /// </summary>
        private async System.Threading.Tasks.Task<CompetitionDetailsDto> GetCompetitionDetailsDto()
        {
            var request = new GetCompetitionDetailsRequest
            {
                Competition = new Identifier() { Id = _competition.Id }
            };

            return (await _competitionOnlyHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", request)).Competition;
        }
    }
}
