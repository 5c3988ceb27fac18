/*
 * Empty placeholder view model for the competition details area; its navigation callbacks forward
 * to the sub-regions of the competition details region through NavigationHelper.
 * IsNavigationTarget accepts every navigation context.
 */
using Prism.Regions;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class EmptySelectionViewModel : EditModeViewModelBase
    {
        #region public properties

        public IRegionManager RegionManager { get; set; }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Returns true for every context, whatever its parameters.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionDetailNames.CompetitionDetailsRegion, navigationContext);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            NavigationHelper.RequestNavigateToSubRegions(RegionManager, CompetitionRegionDetailNames.CompetitionDetailsRegion, navigationContext);
        }

        #endregion public methods
    }
}
