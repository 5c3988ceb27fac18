/*
 * Menu entry, ordered first under the run segment top-level menu. It navigates the main area to
 * "RunSegmentView", with the main view as target and the segment last picked in the competition
 * tree.
 */
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using System;
using MelbeVex.Ui.RunSegment.Properties;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.RunSegment.ViewModels.Navigation
{
    public class RunSegmentNavigationViewModel : NavigationViewModel
    {
        private SegmentDto _selectedSegment;
        public RunSegmentNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Resources.RunSegment;
            TopLevel = TopLevelMenu.RunSegment;
            Order = 1;
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        protected override void OnNavigate(object parameter)
        {
            // It uses the same region, view and parameter names as the post-segment entry. Only
            // the targetView value differs, here naming RunSegmentMainView.
            string viewName = Enum.GetName(typeof(RunSegmentViewType), RunSegmentViewType.RunSegmentMainView) ?? "";
            RegionManager.RequestNavigate("MainAreaRegion", "RunSegmentView",
                                          new NavigationParameters { { "targetView", viewName }, { "selectedSegment", _selectedSegment } });
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs obj)
        {
            // Overwritten on every tree selection change, so navigation always sends the most
            // recent selection, or null if none has arrived yet.
            _selectedSegment = obj.SelectedSegment;
        }
    }
}
