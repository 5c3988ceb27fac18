/*
 * Lets the user send the podium view of the victory ceremony for the segment selected in the
 * competition tree. Each tree selection change stores the segment and recomputes ShowSendButton
 * from its segment type. The command can execute only while a segment is stored. Its handler then
 * sends a ShowVictoryCeremony request for that segment to the scoreboard control hub.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;
using DelegateCommand=DevExpress.Mvvm.DelegateCommand;

namespace MelbeVex.Ui.Scoreboard.ViewModels.PostSegment
{
    /// <summary>
    /// ViewModel für die Programmauswahl des Podiums
    /// </summary>
    public class PostSegmentSendPodiumViewModel : ExtendedBaseViewModel
    {
        private readonly IHubProxy _scoreBoardControlHub;

        /// <summary>
        /// Last segment from the tree; null until the first selection event or when the selection
        /// carries no segment.
        /// </summary>
        private Segments.SegmentDto _segment;

        private bool _showSendButton;

        public ICommand CommandSendPodiumToScb { get; }

        public bool ShowSendButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged(nameof(ShowSendButton));
            }
        }

        public PostSegmentSendPodiumViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // The can-execute check keeps OnSendPodium from running before any segment is stored,
            // since the handler reads _segment.Id without a null check.
            CommandSendPodiumToScb = new DelegateCommand(OnSendPodium, () => _segment != null);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Und das ist der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            // The button is shown only when the segment type differs from the default value of
            // SegmentTypeDto.
            ShowSendButton = args.SelectedSegment?.SegmentType != default(Segments.SegmentTypeDto);
        }

        private async void OnSendPodium()
        {
            // Place.Gold selects the podium view of the ceremony, unlike Place.Title used for
            // the title.
            var request = new PresentVictoryCeremonyRequest { PlaceToShow = ServiceContracts.ScoreBoard.Place.Gold, SegmentId = _segment.Id };
            await _scoreBoardControlHub.Invoke("ShowVictoryCeremony", request);
        }
    }
}
