/*
 * Adds an Elements entry with order 6 under the Basic Data top-level menu; choosing it shows
 * ElementsView in the main area region.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class ElementsNavigationViewModel : NavigationViewModel
    {
        public ElementsNavigationViewModel (IEventAggregator eventAggregator) : base (eventAggregator)
        {
            Name = Properties.Resources.Elements;
            TopLevel = TopLevelMenu.BasicData;
            Order = 6;
        }

        protected override void OnNavigate (object parameter)
        {
            RegionManager.RequestNavigate ("MainAreaRegion", "ElementsView");
        }
    }
}
