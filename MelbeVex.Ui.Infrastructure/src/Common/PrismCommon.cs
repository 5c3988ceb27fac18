/*
 * Forwards a navigation-away notification from a page to the view models behind the views of one
 * named Prism region, so nested content can react to the same NavigationContext.
 */
using System.Linq;
using System.Windows;
using Prism.Regions;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public static class PrismCommon
    {
        public static void CallNavigatedFromRegions(this IRegionManager regionManager, string name,
            NavigationContext context)
        {
            if (!regionManager.Regions.ContainsRegionWithName(name))
            {
                return;
            }

            // Views that are not FrameworkElements, or whose DataContext does not implement
            // INavigationAware, become null here and are skipped by the null-conditional call
            // below.
            var subViewModels = regionManager.Regions[name].Views.Select(view => view as FrameworkElement)
                .Select(element => element?.DataContext as INavigationAware);

            foreach (var viewModel in subViewModels)
            {
                viewModel?.OnNavigatedFrom(context);
            }
        }
    }
}
