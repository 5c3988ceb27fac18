/*
 * Sends a victory ceremony request that shows team members for a chosen medal place of the
 * selected segment. Tree selection changes store the segment and set IsTeamEvent from the selected
 * competition. The send command forwards its Place? parameter to OnSendMedal with the team member
 * flag set.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Scoreboard.ViewModels.PostSegment
{
    public class PostSegmentSendTeamMemberViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        private Segments.SegmentDto _segment;

        public ICommand CommandSend { get; }

        public virtual bool IsTeamEvent { get; set; }

        public PostSegmentSendTeamMemberViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            CommandSend = new DelegateCommand<Place?>(place =>
            {
                // Passing true sets ShowTeamMembers in the request; the medal view model's call
                // leaves it at the default false.
                OnSendMedal(place, true);
            });
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Handler für die Auswahl eines anderen Programmpunktes.
        /// </summary>
        /// <param name="args">Der neue Programmpunkt.</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            // Compared with true so that a missing competition and a non-team competition both
            // give false.
            IsTeamEvent = args.SelectedCompetition?.IsTeamCompetition == true;
        }

        private async void OnSendMedal(Place? medal, bool showTeamMember = false)
        {
            // A missing command parameter or a missing segment selection sends nothing.
            if (medal == null || _segment == null) return;
            var request = new PresentVictoryCeremonyRequest { ShowTeamMembers = showTeamMember, PlaceToShow = medal.Value, SegmentId = _segment.Id };
            await _scoreBoardControlHub.Invoke("ShowVictoryCeremony", request);
        }
    }
}
