/*
 * Sends the team result or team intermediate result screen of the selected segment to the
 * scoreboard via PresentTeamResult. Tree selection changes store the segment and copy the
 * competition's team flag into ShowSendButton. They also choose the label from whether the segment
 * is a medal segment, and the send handler makes the same medal-segment choice for the screen.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Scoreboard.Properties;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Scoreboard.ViewModels.PostSegment
{
    public class PostSegmentSendTeamResultViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        private string _buttonLabel;

        private Segments.SegmentDto _segment;

        /// <summary>
        /// Nullable: stays null when no competition is selected, which differs from false for a
        /// non-team competition.
        /// </summary>
        private bool? _showSendButton;

        public string ButtonLabel
        {
            get => _buttonLabel;
            set
            {
                _buttonLabel = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CommandSendToScb { get; }

        public bool? ShowSendButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged();
            }
        }

        public PostSegmentSendTeamResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // No can-execute predicate; the null check in OnSendTeamResult guards the hub call.
            CommandSendToScb = new DelegateCommand(OnSendTeamResult);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Und das ist der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            ShowSendButton = args.SelectedCompetition?.IsTeamCompetition;
            // A medal segment gets the team results label; anything else, including no segment,
            // gets the intermediate label.
            ButtonLabel = args.SelectedSegment?.IsMedalSegment == true ? Resources.SendTeamResults : Resources.SendTeamIntermediateResult;
        }

        private async void OnSendTeamResult()
        {
            if (_segment == null)
            {
                return;
            }

            // Medal segments map to TeamResult and all others to TeamIntermediateResult;
            // highlighting is always off in this request.
            var request = new PresentResultTeamRequest
            {
                Screen = _segment.IsMedalSegment ? Screen.TeamResult
                                  : Screen.TeamIntermediateResult, SegmentId = _segment.Id, WithHighlight = false
            };
            await _scoreBoardControlHub.Invoke("PresentTeamResult", request);
        }
    }
}
