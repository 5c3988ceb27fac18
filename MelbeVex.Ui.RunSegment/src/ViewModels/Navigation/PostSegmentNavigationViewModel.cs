/*
 * Menu entry that opens the run segment area on its post-segment view. It remembers the segment
 * last selected in the competition tree. It passes that segment and the target view name as
 * navigation parameters to "RunSegmentView" in "MainAreaRegion". It also marks itself selected
 * when a navigation request arrives.
 */
using System;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.RunSegment.Properties;
using Prism.Regions;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.RunSegment.ViewModels.Navigation
{
    public class PostSegmentNavigationViewModel : NavigationViewModel
    {
        private bool _isPostSegmentSelected;
        private SegmentDto _selectedSegment;

        public bool IsPostSegmentSelected
        {
            get => _isPostSegmentSelected;
            set
            {
                _isPostSegmentSelected = value;
                RaisePropertyChanged(nameof(IsPostSegmentSelected));
            }
        }

        public PostSegmentNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Resources.PostSegment;
            TopLevel = TopLevelMenu.RunSegment;
            Order = 2;
            eventAggregator.GetEvent<NavigationRequested>().Subscribe(OnNavigatonRequested);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        protected override void OnNavigate(object parameter)
        {
            // The enum member's name becomes the targetView parameter. The empty-string fallback
            // covers the nullable return of Enum.GetName.
            string viewName = Enum.GetName(typeof(RunSegmentViewType), RunSegmentViewType.PostSegmentView) ?? "";
            RegionManager.RequestNavigate("MainAreaRegion", "RunSegmentView",
                                          new NavigationParameters { { "targetView", viewName }, { "selectedSegment", _selectedSegment } });
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs obj)
        {
            // If no tree selection event has arrived before navigation, the selectedSegment
            // parameter is sent as null.
            _selectedSegment = obj.SelectedSegment;
        }

        private void OnNavigatonRequested(NavigationInformation parameter)
        {
            // An exact, case-sensitive match on "postsegment" sets the post-segment flag, which is
            // never cleared here. IsSelected is set for every navigation request, whatever its
            // target.
            if (parameter.TargetViewId.Equals("postsegment"))
            {
                IsPostSegmentSelected = true;
            }

            IsSelected = true;
        }
    }
}
