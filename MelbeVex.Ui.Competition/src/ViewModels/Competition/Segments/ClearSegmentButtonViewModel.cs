/*
 * Shows a clear-results button while a segment is selected in the competition tree. The tree
 * selection event records both the segment and its competition. On click, a dialog asks for
 * confirmation, then the competition's details and the user's mode are fetched from their hubs.
 * The results are deleted only when the entered password matches the rule for that mode, and the
 * tree is refreshed with the segment still selected. Any other outcome throws.
 */
using System;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class ClearSegmentButtonViewModel : ViewModelBase
    {
        /// <summary>
        /// Text that NSK users must enter to confirm; ISU users must enter the competition's code
        /// instead.
        /// </summary>
        const string CLEAR_SEGMENT_RESULT_CONFIRMATION = "MelbeVex";

        private readonly IHubProxy _clearerHub;
        private readonly IHubProxy _competitionOnlyHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _settingHub;
        private CompetitionDto _competition;
        private bool _isVisible;
        private SegmentDto _segment;

        public AutoCanExecuteCommand ClearCommand { get; set; }

        public IDialogService DialogService { get { return this.GetService<IDialogService>(); } }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        public string Password { get; set; }

        public ClearSegmentButtonViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeChanged);

            // Enabled only while a saved segment with a non-zero Id is selected.
            ClearCommand = new AutoCanExecuteCommand(DeleteSegmentResults, () => _segment != null && _segment?.Id != 0);

            _clearerHub = factory.GetResultClearerHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();
            _settingHub = factory.GetSettingsHub();
        }

        private void CompetitionTreeChanged(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            // Any selection other than a segment clears the segment and hides the button; the
            // competition is taken from every selection.
            _segment = selectedCompetitionTreeItemChangedArgs.SelectedType == TreeViewSelectionTypes.Segment ? selectedCompetitionTreeItemChangedArgs.SelectedSegment : null;
            _competition = selectedCompetitionTreeItemChangedArgs.SelectedCompetition;
            IsVisible = _segment != null;
        }

        private async void DeleteSegmentResults()
        {
            // Password is checked after the dialog closes and is emptied first, so an earlier
            // entry is not reused; the dialog is handed this object.
            Password = string.Empty;
            if ( DialogService.ShowDialog(MessageButton.OKCancel, Ui.Infrastructure.Properties.Properties.DeleteCompetitorResults, this) != MessageResult.OK ) return;

            // Details are fetched again to obtain the competition code used in the check below.
            var request = new GetCompetitionDetailsRequest { Competition = new Identifier { Id = _competition.Id } };
            var response = await _competitionOnlyHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", request);
            var detail = response.Competition;

            var userMode = await _settingHub.Invoke<UserModeResponse>("GetUserPermissions", new UserModeRequest());

            // Both comparisons are exact, case-sensitive string equality, and a user mode other
            // than ISU or NSK never passes.
            if ( (userMode.UserMode == UserModeDto.ISU && detail.CompetitionCode.Equals(Password)) ||
                 (userMode.UserMode == UserModeDto.NSK && CLEAR_SEGMENT_RESULT_CONFIRMATION.Equals(Password)) )
            {
                await _clearerHub.Invoke<Response>("DeleteSegmentResults", new DeleteSegmentResultsRequest { SegmentId = _segment.Id });

                var x = new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedSegment = _segment,
                    SelectedType = TreeViewSelectionTypes.Segment
                };
                // Refreshes the tree with the same segment selected.
                _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(x);
            }
            else
            {
                throw new Exception(Ui.Infrastructure.Properties.Properties.DeleteCompetitorResultsError);
            }
        }
    }
}
