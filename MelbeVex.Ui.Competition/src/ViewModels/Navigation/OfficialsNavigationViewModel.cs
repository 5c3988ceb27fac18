/*
 * Menu entry in the EventData top-level menu whose navigation request puts the official main view
 * into the main area region. The label is the Officials resource string and the Order is 2,
 * between entries (1) and the start list (3). The navigation parameter is ignored.
 */
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.ViewModels.Official;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

namespace MelbeVex.Ui.Competition.ViewModels.Navigation
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class OfficialsNavigationViewModel : NavigationViewModel
    {
        public OfficialsNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.Officials;
            TopLevel = TopLevelMenu.EventData;
            Order = 2;
        }

        protected override void OnNavigate(object parameter)
        {
            RegionManager.RequestNavigate("MainAreaRegion", "OfficialMainView");
        }
    }
}
