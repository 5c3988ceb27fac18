/*
 * Sends a victory ceremony request for one medal place of the segment selected in the competition
 * tree to the scoreboard control hub. The constructor subscribes to tree selection changes, which
 * only store the selected segment. The send command passes its Place? parameter to OnSendMedal
 * without the team member flag, so ShowTeamMembers stays false.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Scoreboard.ViewModels.PostSegment
{
    public class PostSegmentSendMedalViewModel : BindableBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        /// <summary>
        /// Null until a selection event supplies a segment, and null again when the selection has
        /// none.
        /// </summary>
        private Segments.SegmentDto _selectedSegment;

        public ICommand CommandSend { get; }

        public PostSegmentSendMedalViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            CommandSend = new AutoCanExecuteCommand<Place?>(place =>
            {
                OnSendMedal(place);
            });
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegment = args.SelectedSegment;
        }

        private async void OnSendMedal(Place? medal, bool showTeamMember = false)
        {
            // A null command parameter or no selected segment ends here without a hub call.
            if (medal == null || _selectedSegment == null) return;
            var request = new PresentVictoryCeremonyRequest { ShowTeamMembers = showTeamMember, PlaceToShow = medal.Value, SegmentId = _selectedSegment.Id };
            await _scoreBoardControlHub.Invoke("ShowVictoryCeremony", request);
        }
    }
}
