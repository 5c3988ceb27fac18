/*
 * Lets the user send the start list of the currently selected segment to the timing scoring feed.
 * The segment is tracked from tree view selection events. When the StartList command runs, it
 * invokes SendSegmentStartListTopics on the feed hub with that segment's id.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.SignalR;
using ServiceContracts.TimingScoringFeed;

namespace MelbeVex.Ui.TimingScoringFeed.ViewModels
{
    public class TsfCompetitionStartListViewModel
    {
        private readonly IHubProxy _timingScoringFeedHub;

        private SegmentDto _selectedSegment;

        public DelegateCommand StartList { get; }
        public IPermissionProvider PermissionProvider { get; set; }

        public TsfCompetitionStartListViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
              .Subscribe(HandleTreeViewSelectionChangedEvent);

            // The null check is the command's can-execute test, so it returns false until a
            // selection event carries a segment.
            StartList = new AutoCanExecuteCommand(SendResultMessage, () => _selectedSegment != null);

            _timingScoringFeedHub = factory.GetTimingScoringFeedHub();
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Every selection event replaces the field, and an event with no segment sets it back
            // to null, which turns the can-execute test false again.
            _selectedSegment = args.SelectedSegment;
        }

        /// <summary>
        /// The segment id is read when the command runs, so the request carries the selection at
        /// that moment.
        /// </summary>
        private async void SendResultMessage()
        {
            await _timingScoringFeedHub.Invoke(@"SendSegmentStartListTopics",
                new SendSegmentStartListTopicsRequest
                {
                    SegmentId = _selectedSegment.Id
                });
        }
    }
}
