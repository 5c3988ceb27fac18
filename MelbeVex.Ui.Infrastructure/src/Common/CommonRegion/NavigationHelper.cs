/*
 * Extension methods on the Prism region manager that show or hide the competition tree, clear the
 * global actions area, and forward navigation callbacks to views already in a region.
 */
using System.Linq;
using System.Windows.Controls;
using Prism.Regions;

namespace MelbeVex.Ui.Infrastructure.Common {
    public static class NavigationHelper {
        public static void AddCompetitionTree(this IRegionManager regionManager, NavigationParameters parameter = null) {
            regionManager.RequestNavigate("CompetitionTreeRegion", "CompetitionTreeView", parameter);
        }

        /// <summary>
        /// Views are deactivated rather than removed, so they stay registered in the region and can
        /// be activated again later.
        /// </summary>
        public static void RemoveCompetitionTree(this IRegionManager regionManager) {
            var region = regionManager.Regions["CompetitionTreeRegion"];

            foreach (var view in region.Views) {
                region.Deactivate(view);
            }
        }

        /// <summary>
        /// Clearing works by navigating to a placeholder view instead of emptying the region.
        /// </summary>
        public static void RemoveGlobalActions(this IRegionManager regionManager) {
            regionManager.RequestNavigate("GlobalActionsRegion", "EmptyGlobalActionsView");
        }

        /// <summary>
        /// Only the view models of existing views are called, and no region navigation happens.
        /// Each view must be a UserControl, or Cast throws while enumerating. Views whose
        /// DataContext is not INavigationAware are skipped.
        /// </summary>
        public static void RequestNavigateFromSubRegions(this IRegionManager regionManager, string regionName, NavigationContext navigationContext = null) {
            foreach (var view in regionManager.Regions[regionName].Views.Cast<UserControl>()) {
                (view.DataContext as INavigationAware)?.OnNavigatedFrom(navigationContext);
            }
        }

        public static void RequestNavigateToSubRegions(this IRegionManager regionManager, string regionName, NavigationContext navigationContext = null) {
            foreach (var view in regionManager.Regions[regionName].Views.Cast<UserControl>()) {
                (view.DataContext as INavigationAware)?.OnNavigatedTo(navigationContext);
            }
        }
    }
}
