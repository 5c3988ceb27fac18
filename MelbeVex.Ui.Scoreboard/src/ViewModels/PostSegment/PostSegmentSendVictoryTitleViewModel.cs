/*
 * Lets the user send the title view of the victory ceremony for the segment selected in the
 * competition tree. Each selection change stores the segment and recomputes ShowSendButton from
 * its segment type. The command can execute only while a segment is stored, and OnSendTitle then
 * sends a ShowVictoryCeremony request for that segment.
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
    /// ViewModel für die Programmauswahl des Gewinnertitels
    /// </summary>
    public class PostSegmentSendVictoryTitleViewModel : ExtendedBaseViewModel
    {
        private readonly IHubProxy _scoreBoardControlHub;

        /// <summary>
        /// Null until a selection event supplies a segment.
        /// </summary>
        private Segments.SegmentDto _segment;

        private bool _showSendButton;

        public ICommand CommandSend { get; }

        public bool ShowSendButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged(nameof(ShowSendButton));
            }
        }

        public PostSegmentSendVictoryTitleViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // The can-execute check matters because OnSendTitle reads _segment.Id with no null
            // check of its own.
            CommandSend = new DelegateCommand(OnSendTitle, () => _segment != null);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Und das ist der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            // Shown only when the segment type is not the default value of SegmentTypeDto, the
            // same rule as the podium view model.
            ShowSendButton = args.SelectedSegment?.SegmentType != default(Segments.SegmentTypeDto);
        }

        private async void OnSendTitle()
        {
            // Place.Title is used for the victory ceremony title, as opposed to a single medal
            // place.
            var request = new PresentVictoryCeremonyRequest { PlaceToShow = Place.Title, SegmentId = _segment.Id };
            await _scoreBoardControlHub.Invoke("ShowVictoryCeremony", request);
        }
    }
}
