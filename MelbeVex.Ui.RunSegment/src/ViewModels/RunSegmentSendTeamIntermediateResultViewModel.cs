/*
 * Shows the team intermediate results screen for the selected segment on the scoreboard and on
 * television, each gated by its own permission. A tree-selection subscription tracks the segment
 * and also drives ShowSendTeamIntermediateResultButton, which is bound to the button's visibility
 * or enabled state. PermissionProvider must be set before the command runs.
 */
using System.Windows.Input;
using Prism.Events;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentSendTeamIntermediateResultViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;
        private readonly IHubProxy _televisionControlHub;
        private SegmentDto _segment;
        /// <summary>
        /// Stays null until the first tree selection arrives, and becomes null again whenever a
        /// selection carries no competition.
        /// </summary>
        private bool? _showSendButton;

        public RunSegmentSendTeamIntermediateResultViewModel(IEventAggregator eventAggregator,
                                                             IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();

            CommandSendTeamIntermediateToScb = new DelegateCommand(OnSendTeamIntermediateResult);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        public ICommand CommandSendTeamIntermediateToScb { get; }

        public IPermissionProvider PermissionProvider { get; set; }

        public bool? ShowSendTeamIntermediateResultButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged();
            }
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            // Null-conditional access: selecting a team competition gives true, a non-team one
            // gives false, and no competition gives null.
            ShowSendTeamIntermediateResultButton = args.SelectedCompetition?.IsTeamCompetition;
        }

        private async void OnSendTeamIntermediateResult()
        {
            // SegmentId is read directly from the cached segment, so this request assumes a
            // segment has already been selected in the tree.
            var request = new PresentResultTeamRequest
            {
                SegmentId = _segment.Id,
                Screen = Screen.TeamIntermediateResult,
                WithHighlight = true
            };
            // Scoreboard first, then television, both with the same request; each call is awaited
            // before the next permission check.
            if (PermissionProvider.Permissions[PermissionForFeatureDto.Scoreboard])
            {
                await _scoreBoardControlHub.Invoke("PresentTeamResult", request);
            }

            if (PermissionProvider.Permissions[PermissionForFeatureDto.Television])
            {
                await _televisionControlHub.Invoke("PresentTeamResult", request);
            }
        }
    }
}
