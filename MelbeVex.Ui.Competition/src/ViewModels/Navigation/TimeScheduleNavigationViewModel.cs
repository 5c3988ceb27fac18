/*
 * Last of the four EventData menu entries, with Order 4, labelled by the TimeSchedule resource
 * string. Its navigation action loads the time schedule main view into the main area region and
 * ignores the parameter object.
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

    public class TimeScheduleNavigationViewModel : NavigationViewModel
    {
        public TimeScheduleNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.TimeSchedule;
            TopLevel = TopLevelMenu.EventData;
            Order = 4;
        }

        protected override void OnNavigate(object parameter)
        {
            RegionManager.RequestNavigate("MainAreaRegion", "TimeScheduleMainView");
        }
    }
}
