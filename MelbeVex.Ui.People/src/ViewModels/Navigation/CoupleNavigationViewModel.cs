/*
 * Menu entry for couples in the BasicData top-level menu, with Order 1 and its caption from
 * Properties.Couples; choosing it ignores the parameter and asks the Prism region manager to show
 * CoupleView in MainAreaRegion.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;

namespace MelbeVex.Ui.People.ViewModels.Navigation
{
    public class CoupleNavigationViewModel : NavigationViewModel
    {
        public CoupleNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.Couples;
            TopLevel = TopLevelMenu.BasicData;
            Order = 1;
        }
        protected override void OnNavigate(object parameter) => RegionManager.RequestNavigate("MainAreaRegion", "CoupleView");
    }
}
