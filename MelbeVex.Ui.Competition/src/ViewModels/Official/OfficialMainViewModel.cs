/*
 * Hosts the officials screen and routes its main region from the competition tree. On arrival it
 * shows the empty selection view, attaches the competition tree and listens for tree selection
 * changes; on leave it undoes all of that. A selected competition or segment navigates to the
 * matching officials view with the tree arguments and shows the officials global actions. A
 * selected category returns to the empty view and removes the global actions. RegionManager is
 * assigned as a property rather than in the constructor, so it must be set before navigation
 * reaches this class.
 */
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    public class OfficialMainViewModel : INavigationAware
    {
        private readonly TreeViewSelectionChangedEvent _treeViewSelectionChangedEvent;

        public IEventAggregator EventAggregator { get; set; }

        public IRegionManager RegionManager { get; set; }

        public OfficialMainViewModel(IEventAggregator eventAggregator)
        {
            // The event is fetched once so the same instance is used for Subscribe and
            // Unsubscribe.
            _treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The handler is dropped first so no tree selection can start a navigation while the
            // sub-regions, tree and global actions are being removed.
            _treeViewSelectionChangedEvent.Unsubscribe(HandleTreeViewSelectionChanged);
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionNames.CompetitionOfficialMainRegion, null);                
            NavigationHelper.RemoveCompetitionTree(RegionManager);                
            NavigationHelper.RemoveGlobalActions(RegionManager);                
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionOfficialMainRegion, "EmptyOfficialSelectionView");
            NavigationHelper.RemoveGlobalActions(RegionManager);
            // The single and team competition trees use the same selection specifier.
            NavigationHelper.AddCompetitionTree(RegionManager, new NavigationParameters
            {
                { NavigationParameterNames.CompetitionTreeSelectionSpecifierName,
                    CompetitionTreeSelectionSpecifier.SegmentsAllCategoriesOrSegmentType},
                { NavigationParameterNames.TeamCompetitionTreeSelectionSpecifierName,
                    CompetitionTreeSelectionSpecifier.SegmentsAllCategoriesOrSegmentType}
            });
            _treeViewSelectionChangedEvent.Subscribe(HandleTreeViewSelectionChanged);
        }

        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Selection types other than these three leave the current views unchanged.
            switch (args.SelectedType)
            {
                case TreeViewSelectionTypes.Competition:
                    // The args travel under the parameter name that CompetitionOfficialViewModel
                    // reads them from.
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionOfficialMainRegion,
                        "CompetitionOfficialView", new NavigationParameters {
                            { "SelectedCompetitionTreeItemChangedArgs", args }});
                    RegionManager.RequestNavigate("GlobalActionsRegion", "OfficialGlobalActionsView");
                    break;
                case TreeViewSelectionTypes.Segment:
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionOfficialMainRegion,
                        "SegmentOfficialView", new NavigationParameters {
                            { "SelectedCompetitionTreeItemChangedArgs", args }});
                    RegionManager.RequestNavigate("GlobalActionsRegion", "OfficialGlobalActionsView");
                    break;
                case TreeViewSelectionTypes.Category:
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionOfficialMainRegion,
                        "EmptyOfficialSelectionView");
                    NavigationHelper.RemoveGlobalActions(RegionManager);
                    break;
            }
        }
    }
}
