/*
 * Menu entry in the EventData top-level menu that, when chosen, asks the region manager to show
 * the entry main view in the main area region. Its label comes from the Entries resource string.
 * Its Order is 1; the officials, start list and time schedule entries use 2, 3 and 4.
 */
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.ViewModels.Official;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;
using ServiceContracts.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Navigation
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class EntriesNavigationViewModel : NavigationViewModel
    {
        public EntriesNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.Entries;
            TopLevel = TopLevelMenu.EventData;
            Order = 1;
        }

        protected override void OnNavigate(object parameter)
        {
            RegionManager.RequestNavigate("MainAreaRegion", "EntryMainView");
        }
    }
}
