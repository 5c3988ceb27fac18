/*
 * Base view model for a button that asks the scoreboard control hub to present an automatic screen
 * for the segment selected in the competition tree. The constructor gets the hub and subscribes to
 * tree selection changes. Each change stores the competition and segment, then calls
 * SetVisibility, which subclasses may override. Send builds the request from the subclass's Screen
 * and the stored segment.
 */
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Segments = ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Scoreboard.ViewModels.Buttons
{
    [POCOViewModel]
    public abstract class ScoreBoardAutomaticScreen
    {
        private readonly IHubProxy _scoreBoardControlHub;

        protected CompetitionDto Competition;

        protected Segments.SegmentDto Segment;

        public virtual bool IsVisible { get; set; }

        protected abstract Screen Screen { get; }

        protected ScoreBoardAutomaticScreen(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _scoreBoardControlHub = factory.GetScoreBoardControlHub();
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
        }

        public virtual bool CanSend()
        {
            return true;
        }

        public async void Send()
        {
            // With no segment selected yet, SegmentId is sent as 0 and the hub is still called.
            var request = new PresentAutomaticScreenRequest { Screen = Screen, SegmentId = Segment?.Id ?? 0 };
            await _scoreBoardControlHub.Invoke("PresentAutomaticScreens", request);
        }

        public virtual void SetVisibility()
        {
            IsVisible = true;
        }

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            Competition = args.SelectedCompetition;
            Segment = args.SelectedSegment;
            SetVisibility();
        }
    }
}
