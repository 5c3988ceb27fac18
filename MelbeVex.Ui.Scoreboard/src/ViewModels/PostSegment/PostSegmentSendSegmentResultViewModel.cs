/*
 * Offers a button that sends the intermediate results screen of the selected segment to the
 * scoreboard through PresentAutomaticScreens. Tree selection changes store the segment and switch
 * the button label between the segment-result and final-result resources. OnSendSegmentResult
 * reads the stored segment when the command runs.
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
    public class PostSegmentSendSegmentResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Shows the segment result label until the first selection event arrives.
        /// </summary>
        private string _buttonContent = Resources.SegmentResult;

        private readonly IHubProxy _scoreBoardControlHub;

        private Segments.SegmentDto _segment;

        public string ButtonContent
        {
            get => _buttonContent;
            set
            {
                _buttonContent = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CommandSend { get; }

        public PostSegmentSendSegmentResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // No can-execute predicate, so the button stays enabled and the handler itself checks
            // for a segment.
            CommandSend = new DelegateCommand(OnSendSegmentResult);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Und das ist der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            var competition = args.SelectedCompetition;
            // The final result label needs a selected medal segment in a competition that is not a
            // team competition. For example, a medal segment in a team competition keeps the
            // segment result label, and so does a missing segment or competition.
            ButtonContent = _segment != null && _segment.IsMedalSegment && competition != null && !competition.IsTeamCompetition ? Resources.FinalResult : Resources.SegmentResult;
        }

        private async void OnSendSegmentResult()
        {
            // The screen is always IntermediateResults, even when the label says final result. Nothing
            // is sent while no segment is selected.
            if (_segment == null)
                return;
            var request = new PresentAutomaticScreenRequest { Screen = Screen.IntermediateResults, SegmentId = _segment.Id };
            await _scoreBoardControlHub.Invoke("PresentAutomaticScreens", request);
        }
    }
}
