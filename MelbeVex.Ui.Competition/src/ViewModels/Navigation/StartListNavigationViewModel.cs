/*
 * Menu entry in the EventData top-level menu labelled with the StartingOrder resource string.
 * Choosing it navigates the main area region to the start list view, whatever parameter is passed.
 * Order 3 places it after entries and officials.
 */
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;
using ServiceContracts.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Navigation
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class StartListNavigationViewModel : NavigationViewModel
    {
        public StartListNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.StartingOrder;
            TopLevel = TopLevelMenu.EventData;
            Order = 3;
        }

        protected override void OnNavigate(object parameter)
        {
            RegionManager.RequestNavigate("MainAreaRegion", "StartListView");
        }
    }
}
