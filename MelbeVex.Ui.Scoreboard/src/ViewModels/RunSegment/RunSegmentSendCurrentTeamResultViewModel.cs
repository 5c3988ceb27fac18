/*
 * Sends the selected segment's team result to the scoreboard while a run is in progress. A tree
 * selection event stores the competition and the segment. SetVisibility derives IsVisible from
 * whether that competition is a team competition. The send command picks the final or the
 * intermediate team screen from the stored segment and invokes PresentTeamResult on the scoreboard
 * control hub, sending nothing until a segment is selected.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Scoreboard.ViewModels.RunSegment
{
    /// <summary>
    /// Team-result button shown while a run is in progress. It is visible only for team
    /// competitions.
    /// </summary>
    public class RunSegmentSendCurrentTeamResultViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        /// <summary>
        /// Used only for visibility. It is null when no competition is selected, which hides the
        /// button.
        /// </summary>
        private CompetitionDto _competition;

        private bool _isVisible;

        private Segments.SegmentDto _segment;

        public ICommand CommandSendToScb { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        public RunSegmentSendCurrentTeamResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // The command has no CanExecute condition, so it stays enabled. OnSendTeamResult
            // checks for a missing segment itself.
            CommandSendToScb = new DelegateCommand(OnSendTeamResult);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
        }

        /// <summary>
        /// Recomputes visibility from the stored competition alone, so a null or non-team
        /// competition gives false.
        /// </summary>
        public void SetVisibility()
        {
            IsVisible = _competition != null && _competition.IsTeamCompetition;
        }

        private async void OnSendTeamResult()
        {
            if (_segment == null)
            {
                return;
            }
            // An official medal segment gets the final team results. Any other segment, including
            // an official non-medal one, gets intermediate results.
            Screen screen = _segment.IsMedalSegment && _segment.SegmentStatus == Segments.ScheduleStatusDto.Official ? Screen.TeamResult : Screen.TeamIntermediateResult;
            // Highlighting is on only for the intermediate screen.
            var request = new PresentResultTeamRequest { Screen = screen, SegmentId = _segment.Id, WithHighlight = screen == Screen.TeamIntermediateResult };
            await _scoreBoardControlHub.Invoke("PresentTeamResult", request);
        }

        /// <summary>
        /// Both fields are stored before SetVisibility reads _competition. For example, a team
        /// competition selected without a segment shows the button, but pressing it sends nothing.
        /// </summary>
        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _competition = args.SelectedCompetition;
            _segment = args.SelectedSegment;
            SetVisibility();
        }
    }
}
