/*
 * Hosts the run-segment screen and connects navigation, the competition tree and the run-segment
 * hub. On arrival it picks the start list width, navigates the container region to the requested
 * view, adds the segment-level tree, subscribes to tree selections, deactivates the global action
 * views and restores any state the server still holds. Each tree selection is forwarded to the hub
 * as SelectSegment. On leaving it resets the server score cache, navigates the sub-regions away,
 * removes the tree and unsubscribes. RegionManager and EventAggregator must be set before
 * navigation reaches this view.
 */
using System.Windows;
using Prism.Mvvm;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts;
using ServiceContracts.Events.Segments;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using Prism.Events;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentViewModel : BindableBase, INavigationAware
    {
        private readonly IHubProxy _runPerformanceService;
        private GridLength _startListRegionWidth = GridLength.Auto;
        private SegmentDto _selectedSegmentDto;

        public RunSegmentViewModel(IServiceFactory serviceFactory)
        {
            _runPerformanceService = serviceFactory.GetRunSegmentHub();
        }
        
        public IRegionManager RegionManager { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Bound to the start list column; OnNavigatedTo sets it to 0 to hide the column or to 300
        /// to show it.
        /// </summary>
        public GridLength  StartListRegionWidth
        {
            get => _startListRegionWidth;
            set
            {
                _startListRegionWidth = value;
                RaisePropertyChanged(nameof(StartListRegionWidth));
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            ResetCachedScores();
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, "RunSegmentContainerRegion");
            NavigationHelper.RemoveCompetitionTree(RegionManager);
            // This pairs with the Subscribe in OnNavigatedTo, so each visit keeps exactly one
            // active handler instead of stacking them.
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(CompetitionTreeSelectionChangedHandler);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var navParams = navigationContext.Parameters;
            var targetView = navParams["targetView"] as string;
            // The segment from the navigation parameters is the fallback that
            // TryRestorePreviousState publishes when the server holds no segment.
            _selectedSegmentDto = navParams["selectedSegment"] as SegmentDto;

            // Only PostSegmentView hides the start list; any other target, including a missing
            // one, gets the 300-pixel column.
            if (targetView != null && targetView.Equals("PostSegmentView"))
            {
                StartListRegionWidth = new GridLength(0);
            }
            else
            {
                StartListRegionWidth = new GridLength(300);
            }
            RegionManager.RequestNavigate("RunSegmentContainerRegion", targetView);

            var navigationParameters = new NavigationParameters
            {
                {
                    NavigationParameterNames.CompetitionTreeSelectionSpecifierName,
                    CompetitionTreeSelectionSpecifier.Segment
                }
            };
            NavigationHelper.AddCompetitionTree(RegionManager, navigationParameters);
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
            
            // Every view in GlobalActionsRegion is deactivated while this screen is shown; nothing
            // here reactivates them.
            var region = RegionManager.Regions["GlobalActionsRegion"];
            foreach (var view in region.Views)
            {
                region.Deactivate(view);
            }
            
            TryRestorePreviousState();
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            _selectedSegmentDto = selectedCompetitionTreeItemChangedArgs.SelectedSegment;
            
            // A tree selection without a segment, such as a competition-level selection, updates
            // the cache to null and sends nothing to the server.
            if (_selectedSegmentDto == null)
            {
                return;
            }
            
            var request = new SelectSegmentRequest
            {
                SegmentId = _selectedSegmentDto.Id
            };
            _runPerformanceService.Invoke<Response>("SelectSegment", request);
        }

        private async void ResetCachedScores()
        {
              await _runPerformanceService.Invoke<Response>("ResetCacheScores", new Request());
        }
        
        private async void TryRestorePreviousState()
        {
            // The server's stored segment takes priority; when it reports 0, the segment from the
            // navigation parameters is published to the tree instead. The restored DTO carries
            // only its Id.
            var result = await _runPerformanceService.Invoke<GetRunSegmentStateResponse>("GetRunSegmentState", new Request());

            if (result.SegmentId != 0)
            {
                var selectedSegment = new SegmentDto { Id = result.SegmentId };
                EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Segment,
                    SelectedSegment = selectedSegment,
                });
            }
            else
            {
                EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Segment,
                    SelectedSegment = _selectedSegmentDto,
                });
            }

            // Default status means no run is in progress, so the tree update above is the only
            // restore step; otherwise the server is asked to restore that segment and competitor.
            if (result.Status == RunSegmentStatus.Default)
            {
                return;
            }

            var request = new UpdateRunSegmentStateRequest
            {
                SegmentId = result.SegmentId,
                CompetitorId = result.CompetitorId
            };
            await _runPerformanceService.Invoke("UpdateRunSegmentState", request);
        }
    }
}
