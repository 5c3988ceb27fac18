/*
 * Menu entry that opens the pre-segment screen under the RunSegment top-level menu, first in
 * order. It caches the segment last chosen in the competition tree, which arrives through the
 * event aggregator. It passes that segment and the target view name when navigating MainAreaRegion
 * to RunSegmentView. Until a selection event arrives, the segment parameter is null.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RunSegment.Properties;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.RunSegment.ViewModels.Navigation
{
    public class PreSegmentNavigationViewModel: NavigationViewModel
    {
        private SegmentDto _selectedSegment;

        public PreSegmentNavigationViewModel(IEventAggregator eventAggregator):base(eventAggregator)
        {
            Name = Resources.PreSegment;
            TopLevel = TopLevelMenu.RunSegment;
            Order = 0;

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        protected override void OnNavigate(object parameter)
        {
            // nameof yields the plain string "PreSegmentView", which travels as the targetView
            // navigation parameter.
            var targetView = nameof(RunSegmentViewType.PreSegmentView);

            RegionManager.RequestNavigate("MainAreaRegion", "RunSegmentView", new NavigationParameters
            {
                { "targetView", targetView },
                { "selectedSegment", _selectedSegment }
            });
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs obj)
        {
            // Overwritten on each tree event, so a later navigation carries whatever the latest
            // event held.
            _selectedSegment = obj.SelectedSegment;
        }

    }
}
