/*
 * Menu entry for people in the BasicData top-level menu, with Order 0 and its caption from
 * Properties.People; choosing it ignores the parameter and asks the Prism region manager to show
 * PeopleView in MainAreaRegion.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;

namespace MelbeVex.Ui.People.ViewModels.Navigation
{
    public class PeopleNavigationViewModel : NavigationViewModel
    {
        public PeopleNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.People;
            TopLevel = TopLevelMenu.BasicData;
            Order = 0;
        }
        protected override void OnNavigate(object parameter) => RegionManager.RequestNavigate("MainAreaRegion", "PeopleView");
    }
}
