/*
 * Hosts the competition editing area: it adds the competition tree and fills the properties and
 * global-actions regions whenever it becomes the navigation target. Tree selection events are
 * routed to a competition, category, segment or empty view in the properties region according to
 * the selected item's type. The tree and the selection subscription are removed again on
 * navigating away. A separate subscription to NumberOfQualifiedChangedEvent is made once in the
 * constructor and shows an alert dialog.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.Properties;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Permissions;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class CompetitionMainViewModel : ViewModelBase, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IServiceFactory _serviceFactory;
        /// <summary>
        /// The event object is cached so that OnNavigatedFrom can unsubscribe the same handler that
        /// OnNavigatedTo subscribed.
        /// </summary>
        private readonly TreeViewSelectionChangedEvent _treeViewSelectionChangedEvent;

        public IDialogService DialogService => GetService<IDialogService>();

        public IRegionManager RegionManager { get; set; }

        public IPermissionProvider PermissionProvider { get; set; }

        public CompetitionMainViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _serviceFactory = factory;

            _treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();
            _eventAggregator = eventAggregator;

            _eventAggregator.GetEvent<NumberOfQualifiedChangedEvent>().Subscribe(OnNumberOfQualifiedChanged);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _treeViewSelectionChangedEvent.Unsubscribe(HandleTreeViewSelectionChanged);
            NavigationHelper.RemoveCompetitionTree(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            NavigationHelper.AddCompetitionTree(RegionManager, null);
            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "EmptySelectionView");
            RegionManager.RequestNavigate("GlobalActionsRegion", "CompetitionGlobalActionsView");

            // Published before this instance subscribes, so only other listeners, such as the
            // tree, see the reset. The properties region has already been set to the empty view
            // two lines above.
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
            {
                SelectedType = TreeViewSelectionTypes.None
            });
            // Runs on every OnNavigatedTo and OnNavigatedFrom unsubscribes, so each arrival holds
            // a single subscription.
            _treeViewSelectionChangedEvent.Subscribe(HandleTreeViewSelectionChanged);
        }

        /// <summary>
        /// Each selection type opens its view with the competition, category or segment objects
        /// carried in the event args. A category is wrapped in a CategoryWrapper that also receives
        /// the US federation flag read from the permissions.
        /// </summary>
        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            switch (args.SelectedType)
            {
                case TreeViewSelectionTypes.Competition:

                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionView", new NavigationParameters
                    {
                        {NavigationParameterNames.CompetitionName, args.SelectedCompetition}
                    });

                    break;
                case TreeViewSelectionTypes.Category:

                    // Uses the indexer rather than TryGetValue, unlike the category view model, so
                    // this relies on the UsFederation key being present in Permissions.
                    var usFederationEnabled = PermissionProvider.Permissions[PermissionForFeatureDto.UsFederation];
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionCategoryView", new NavigationParameters
                    {
                        {NavigationParameterNames.CompetitionName, args.SelectedCompetition},
                        {NavigationParameterNames.CategoryName, new CategoryWrapper(_serviceFactory, args.SelectedCompetition, args.SelectedCategory, usFederationEnabled) }
                    });

                    break;
                case TreeViewSelectionTypes.Segment:

                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionSegmentView", new NavigationParameters
                    {
                        {NavigationParameterNames.SegmentName, args.SelectedSegment},
                        {NavigationParameterNames.CategoryName, args.SelectedCategory},
                        {NavigationParameterNames.CompetitionName, args.SelectedCompetition}
                    });

                    break;
                case TreeViewSelectionTypes.None:
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "EmptySelectionView");
                    break;
            }
        }

        /// <summary>
        /// The reported count is not used; the dialog only has an OK button, the title "Attention"
        /// and no view model.
        /// </summary>
        private void OnNumberOfQualifiedChanged(int obj)
        {
            DialogService.ShowDialog(MessageButton.OK, "Attention", null);
        }
    }
}
