/*
 * Requests start-list website pages for the current competition-tree selection. Each
 * TreeViewSelectionChangedEvent overwrites the stored competition and segment. The StartList
 * command is enabled only while a segment is selected, and it sends five CreateWebsite requests
 * built from them.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.SignalR;
using ServiceContracts.Website;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;

namespace MelbeVex.Ui.Website.ViewModels
{
    public class WebsiteCompetitionStartListViewModel : BindableBase
    {
        private readonly IHubProxy _websiteHub;
        private SegmentDto _selectedSegment;
        private CompetitionDto _selectedCompetition;

        public IPermissionProvider PermissionProvider { get; set; }
        public DelegateCommand StartList { get; }

        public WebsiteCompetitionStartListViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            // The predicate enables the command only while a segment is stored, and a later
            // selection without a segment clears it again.
            StartList = new AutoCanExecuteCommand(SendResultMessage, () => _selectedSegment != null);
            _websiteHub = factory.GetWebsiteHub();
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Both fields are replaced together, so the requests always use the competition and
            // segment from the same selection.
            _selectedCompetition = args.SelectedCompetition;
            _selectedSegment = args.SelectedSegment;
        }

        /// <summary>
        /// The requests run one after another, each awaited before the next. The first is the
        /// competition-wide overall list, then the static and live lists for the segment's parent
        /// category, then the registered and lineup lists for the segment itself. If one call
        /// throws, the remaining pages are not requested.
        /// </summary>
        private async void SendResultMessage()
        {
            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateWebsite),
                new CreateWebsiteRequest
                {
                    CompetitionEventId = _selectedCompetition.Id,
                    WebsiteType = WebsiteType.StartListOverall
                });

            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateWebsite),
                new CreateWebsiteRequest
                {
                    CategoryId = _selectedSegment.ParentCategoryId,
                    WebsiteType = WebsiteType.StartListCategoryStatic
                });

            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateWebsite),
                new CreateWebsiteRequest
                {
                    CategoryId = _selectedSegment.ParentCategoryId,
                    WebsiteType = WebsiteType.StartListCategoryLive
                });

            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateWebsite),
                new CreateWebsiteRequest
                {
                    SegmentId = _selectedSegment.Id,
                    WebsiteType = WebsiteType.StartListSegmentRegistered
                });
            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateWebsite),
                new CreateWebsiteRequest
                {
                    SegmentId = _selectedSegment.Id,
                    WebsiteType = WebsiteType.StartListSegmentLineup
                });
        }
    }
}
