/*
 * Drives the competition entry screen. Arriving shows an empty placeholder, adds the competition
 * tree and listens for tree selection changes; leaving undoes each of these. Each selection change
 * picks one view for the main entry region from the selection type, the competition's team flag
 * and the category type. It then removes the views already in that region and navigates there,
 * passing the selection args under "SelectedCompetitionTreeItemChangedArgs". The Subscribe in
 * OnNavigatedTo and the Unsubscribe in OnNavigatedFrom must stay paired on the same handler.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events.Categories;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
    public class EntryMainViewModel : INavigationAware
    {
        /// <summary>
        /// Both properties must be assigned before Prism calls the navigation callbacks, because
        /// every method dereferences them without a null check.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        public IRegionManager RegionManager { get; set; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation request to this
            // view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Without this, the handler would keep driving the entry region after the screen is
            // left, and a later OnNavigatedTo would subscribe it a second time.
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(HandleSelectedCategoryChanged);

            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionNames.CompetitionEntryMainRegion);
            NavigationHelper.RemoveGlobalActions(RegionManager);
            NavigationHelper.RemoveCompetitionTree(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The placeholder shows until the user picks something in the tree.
            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionEntryMainRegion, "EmptyEntrySelectionView");
            NavigationHelper.RemoveGlobalActions(RegionManager);
            NavigationHelper.AddCompetitionTree(RegionManager, new NavigationParameters
            {
                { NavigationParameterNames.CompetitionTreeSelectionSpecifierName, CompetitionTreeSelectionSpecifier.CompetitionsSingleOnly },
                { NavigationParameterNames.TeamCompetitionTreeSelectionSpecifierName,CompetitionTreeSelectionSpecifier.Competition }
            });
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleSelectedCategoryChanged);
        }

        private void HandleSelectedCategoryChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            if (args.SelectedType == TreeViewSelectionTypes.None)
            {
                RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionEntryMainRegion, "EmptyEntrySelectionView");
                NavigationHelper.RemoveGlobalActions(RegionManager);
                return;
            }
            // Only a Competition selection that carries a competition gets the team view. Category
            // selections, and Competition selections without a competition, go to the other
            // handler.
            if ((args.SelectedType == TreeViewSelectionTypes.Competition ? args.SelectedCompetition : null) == null)
            {
                HandleSelectedCategoryNoTeamCompetition(args);
                return;
            }
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionNames.CompetitionEntryMainRegion);
            // ToList copies the views first, because removing from the Views collection while
            // enumerating it directly would break the loop.
            foreach (object item in RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Views.ToList())
            {
                RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Remove(item);
            }
            RegionManager.RequestNavigate(
                        CompetitionRegionNames.CompetitionEntryMainRegion,
                        "EntryTeamView",
                        new NavigationParameters { { "SelectedCompetitionTreeItemChangedArgs", args } });
        }

        private void HandleSelectedCategoryNoTeamCompetition(SelectedCompetitionTreeItemChangedArgs obj)
        {
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionNames.CompetitionEntryMainRegion);
            var navigateToViewName = "EntryTeamCategoryView";
            // The competition can only be non-null here when the selection type is not
            // Competition, for example a category under a team competition. That case shows
            // EntryTeamCategoryView and blanks the global actions.
            if (obj.SelectedCompetition != null && obj.SelectedCompetition.IsTeamCompetition) { RegionManager.RequestNavigate("GlobalActionsRegion", "EmptyGlobalActionsView"); }
            else
            {
                navigateToViewName = "EntryPeopleView";
                var selectedmCategory = obj.SelectedType == TreeViewSelectionTypes.Category
                    ? obj.SelectedCategory
                    : null;
                // A selection that is neither a category nor inside a team competition just
                // empties the region and navigates nowhere.
                if (selectedmCategory == null)
                {
                    foreach (object item in RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Views.ToList())
                    {
                        RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Remove(item);
                    }
                    return;
                }
                // For example, a Pairs category yields EntryCoupleView, a SynchronizedSkating
                // category yields EntrySynchronizedTeamsView, and any other type keeps
                // EntryPeopleView.
                if (selectedmCategory.Type == CategoryTypeDto.Pairs
                    || selectedmCategory.Type == CategoryTypeDto.IceDance
                    || selectedmCategory.Type == CategoryTypeDto.UsCouples)
                {
                    navigateToViewName = "EntryCoupleView";
                }
                if (selectedmCategory.Type == CategoryTypeDto.SynchronizedSkating || selectedmCategory.Type == CategoryTypeDto.UsTeams)
                {
                    navigateToViewName = "EntrySynchronizedTeamsView";
                }
            }
            // Old views are removed before navigating, so only the chosen view remains in the
            // region.
            foreach (object item in RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Views.ToList())
            {
                RegionManager.Regions[CompetitionRegionNames.CompetitionEntryMainRegion].Remove(item);
            }
            RegionManager.RequestNavigate(
                CompetitionRegionNames.CompetitionEntryMainRegion,
                navigateToViewName,
                new NavigationParameters { { "SelectedCompetitionTreeItemChangedArgs", obj } });
        }
    }
}
